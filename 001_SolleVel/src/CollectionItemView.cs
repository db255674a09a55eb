/*
 * Holds Inspector references for one collection list entry, which CollectionItem fills with
 * preview, name, count, publisher icon and name, and whose two buttons it wires.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

public class CollectionItemView : ViewController
{
	public UnityEngine.UI.RawImage Preview;
	public UnityEngine.UI.Text Name;
	public UnityEngine.UI.Text Number;
	public UnityEngine.UI.RawImage CompanyIcon;
	public UnityEngine.UI.Text CompanyName;
	public UnityEngine.UI.Button InteractBtn;
	public UnityEngine.UI.Button EnterBtn;


	void Start()
	{
		
	}
}
