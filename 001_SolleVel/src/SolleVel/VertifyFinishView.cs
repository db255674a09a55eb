/*
 * Labels that the finished page fills with name and ID.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class VertifyFinishView : ViewController
	{
		public Text Name;
		public Text ID;
	}
}
