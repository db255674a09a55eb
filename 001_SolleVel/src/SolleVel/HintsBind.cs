/*
 * Holds references to every hint-overlay widget that GameHints and HintsDynamicUI read and write;
 * HintsBind_V's BindPrefab override fills them from its prefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class HintsBind : DynamicBaseBinding
    {
        public GameObject obj_popup;
        public GameObject obj_copyCode;
        public Text text_code;
        public GameObject obj_select;
        public Text text_content;
        public GameObject obj_no;
        public Text text_yes;
        public GameObject obj_progress;
        /// <summary>
        /// Receives the same percent text as text_progressW.
        /// </summary>
        public Text text_progressB;
        public Image img_progress;
        public Text text_progressW;
        public Text text_progressHint;
        public GameObject obj_closeProgress;
        public GameObject obj_inputPop;
        public Text text_inputTitle;
        /// <summary>
        /// Its text is polled each frame to enable btn_inputConfirm.
        /// </summary>
        public InputField inpt_inputContent;
        public Text text_inputHints;
        public Button btn_inputConfirm;
        public Text text_inputConfirm;
        public GameObject obj_hint;
        public Text text_hint;
        public GameObject obj_loading;
        
        public GameObject obj_movie;
        public RawImage rimg_moviePreview;
        /// <summary>
        /// Shown while the video is paused.
        /// </summary>
        public GameObject obj_playerIcon;
        public Button btn_movieClose;
        public Text text_movieProgress;
        public HintsBind(GameObject prefab) : base(prefab)
        {
        }
    }
}
