using UnityEngine;


namespace RenderHeads.Media.AVProVideo.Demos
{
	public class NativeMediaOpen : MonoBehaviour
	{
		public MediaPlayer player;

		// Use this for initialization
		void Start()
		{
		}

		void OnGUI()
		{
			GUILayout.Button("Open Video File");
			// Player is optional; when unassigned, only the button is drawn.
			if (player != null)
			{
				GUILayout.Label("Currently Playing: " + player.m_VideoPath);
			}
		}

		// Update is called once per frame
		void Update()
		{
		}
	}
}
