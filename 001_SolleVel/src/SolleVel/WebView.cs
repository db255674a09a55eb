/*
 * Defines a view holding a return button and an empty Start. It also defines a data object that
 * carries a URL string, which can be passed with OpenUI.
 */
using QFramework;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class WebView : ViewController
    {
        public Button ReturnBtn;


        // Start is called before the first frame update
        void Start()
        {
        }
    }

    public class WebViewData : IData
    {
        public string url;

        public WebViewData(string url)
        {
            this.url = url;
        }
    }
}
