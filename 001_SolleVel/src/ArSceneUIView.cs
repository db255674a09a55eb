/*
 * Holds the AR screen's Inspector references; ArSceneUICtrl toggles SceneImg, VideoContainer, Hand
 * and VideBtn and wires the ReturnTopBar and VideBtn clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

public class ArSceneUIView : ViewController
{
	public RectTransform ArOperate;
	public Image SceneImg;
	public RectTransform Bottom;
	public Button VideBtn;
	public Image Hand;
	public RectTransform VideoContainer;
	public Image VideoBgImg;
	public Transform MediaPlayer;
	public Button ReturnTopBar;


	void Start()
	{
		
	}
}
