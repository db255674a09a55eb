/*
 * Drives one overlay of hint widgets: a share-code copy dialog, a yes/no choice, a progress bar, a
 * text-input popup, a one-second toast, a delayed loading cover and a video player. Open methods
 * store text and callbacks in fields, fill the current bind and show the panel. Confirm, cancel
 * and close methods hide the panel, and for the selection and input popups they also run the
 * stored callback. OnUpdate polls each frame to refresh the share code, the input confirm button
 * and the video clock. Orientation changes only through SwitchDeviceOrientation.
 */
using System.Collections;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class GameHints : HintsDynamicUI<GameHints>
    {
        /// <summary>
        /// Kept from OpenCopyShareCodeHint until copy or cancel clears it; the update loop writes
        /// it into text_code each frame while the panel is shown.
        /// </summary>
        private string _shareCode;
        /// <summary>
        /// Replaced by every OpenSelectHint call, so only the latest selection's callbacks run.
        /// </summary>
        public System.Action _confirmCallback;
        public System.Action _cancelCallback;
        private InputContentEventHandle _inputContentEvent;
        private System.Action _inputContentCancel;
        /// <summary>
        /// Pending delayed-show coroutine, kept so OpenLoading can restart the delay and
        /// CloseLoading can stop a show that has not happened yet.
        /// </summary>
        private Coroutine _loadingCor;

        /// <summary>
        /// Fetched lazily from this GameObject on the first OpenMovieView; the other video methods
        /// use it as it is.
        /// </summary>
        private RenderHeads.Media.AVProVideo.MediaPlayer _mediaPlayer;


        public delegate void InputContentEventHandle(string str);
        private void Start()
        {
            OnEnterUI();
        }

        public override void OnExitUI()
        {
            base.OnExitUI();
            bind.obj_popup.SetActive(false);
            bind.obj_hint.SetActive(false);
            bind.obj_loading.SetActive(false);
            bind.obj_movie.SetActive(false);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            UpdateCopyShareCodeHint();
            UpdateInputPopHint();
            UpdateMediaPlayer();
        }

        /// <summary>
        /// Returns the stored value instead of reading the device, so HintsDynamicUI picks whatever
        /// SwitchDeviceOrientation last set.
        /// </summary>
        protected override Game_DeviceOrientation UpdateDeviceOrientation()
        {
            return deviceOrientation;
        }

        public void SwitchDeviceOrientation(Game_DeviceOrientation deviceOrientation)
        {
            this.deviceOrientation = deviceOrientation;
            OnSwitchDeviceOrientation();
        }
        
        #region 通用Pop
        /// <summary>
        /// Every panel under obj_popup shares this root, so closing any one of them also
        /// deactivates the root and hides any other panel still open beneath it.
        /// </summary>
        private void SetPopState(bool active, GameObject pop)
        {
            bind.obj_popup.SetActive(active);
            pop.SetActive(active);
        }
        #endregion

        #region 复制ShareCode提示

        public void OpenCopyShareCodeHint(string code)
        {
            _shareCode = code;
            SetPopState(true, bind.obj_copyCode);
        }
        
        private void UpdateCopyShareCodeHint()
        {
            if (!bind.obj_copyCode.activeSelf)
                return;
            bind.text_code.text = _shareCode;
        }

        /// <summary>
        /// Puts the code on the system clipboard before clearing it and closing the panel.
        /// </summary>
        public void OnCopyShareCode()
        {
            GUIUtility.systemCopyBuffer = _shareCode;
            _shareCode = null;
            SetPopState(false, bind.obj_copyCode);
        }
        public void OnCancelCopy()
        {
            _shareCode = null;
            SetPopState(false, bind.obj_copyCode);
        }
        #endregion
        
        #region 选择提示

        /// <summary>
        /// A two-argument call binds here, since C# prefers an overload needing no default values,
        /// so it hides the no button and allows only confirmation.
        /// </summary>
        public void OpenSelectHint(string title, System.Action confirm)
        {
            OpenSelectHint(title, confirm, null, true);
        }

        public void OpenSelectHint(string title, System.Action confirm,System.Action cancel=null)
        {
            OpenSelectHint(title, confirm, cancel, false);
        }

        public void OpenSelectHint(string title, System.Action confirm, System.Action cancel = null, bool forcedConfirm = false)
        {
            OpenSelectHint(title, confirm, cancel, forcedConfirm, null);
        }

        /// <summary>
        /// All overloads end here. A null yesDes leaves text_yes as it is, so a label set by an
        /// earlier call stays.
        /// </summary>
        public void OpenSelectHint(string title,System.Action confirm, System.Action cancel = null, bool forcedConfirm = false, string yesDes = null)
        {
            _confirmCallback = confirm;
            _cancelCallback = cancel;
            bind.text_content.text = title;
            bind.obj_no.SetActive(!forcedConfirm);
            bind.text_yes.text = yesDes ?? bind.text_yes.text;
            SetPopState(true, bind.obj_select);
        }

        /// <summary>
        /// The panel is hidden before the callback runs, so a callback that opens a new selection
        /// keeps that one open.
        /// </summary>
        public void OnConfirmSelect()
        {
            bind.text_content.text = null;
            SetPopState(false, bind.obj_select);
            _confirmCallback?.Invoke();
        }

        public void OnCancelSelect()
        {
            bind.text_content.text = null;
            SetPopState(false, bind.obj_select);
            _cancelCallback?.Invoke();
        }
        #endregion

        #region 进度提示框
        public void OpenProgressHint(string title, bool forced = false)
        {
            bind.text_progressHint.text = title;
            bind.obj_closeProgress.SetActive(!forced);
            SetPopState(true, bind.obj_progress);
        }

        /// <summary>
        /// Expects a fraction: 0.456 becomes 45.6, formatted with no decimals as "46%", and fills
        /// 45.6% of the bar. Calls while the panel is hidden are ignored.
        /// </summary>
        public void UpdateProgressHint(float progress)
        {
            if (!bind.obj_progress.activeSelf)
                return;
            var txt = (progress * 100).ToString("f0") + "%";
            bind.text_progressW.text = txt;
            bind.text_progressB.text = txt;
            bind.img_progress.fillAmount = progress;
        }

        public void CloseProgressHint()
        {
            bind.text_progressHint.text = null;
            bind.text_progressW.text = "0%";
            bind.text_progressB.text = "0%";
            bind.img_progress.fillAmount = 0;
            SetPopState(false, bind.obj_progress);
        }
        #endregion

        #region 输入提示框

        /// <summary>
        /// The title goes to both the title label and text_inputHints, and any earlier input is
        /// cleared.
        /// </summary>
        public void OpenInputPopHint(string title, InputContentEventHandle callback,string btnText="确认",System.Action cancel = null)
        {
           
            _inputContentEvent = callback;
            _inputContentCancel = cancel;
            bind.inpt_inputContent.text = null;
            bind.text_inputTitle.text = title;
            bind.text_inputHints.text = title;
            bind.text_inputConfirm.text = btnText;
            SetPopState(true, bind.obj_inputPop);
        }

        public void OnInputConfirm()
        {
            _inputContentEvent?.Invoke(bind.inpt_inputContent.text);
            CloseInputPopHint();
        }

        public void OnCancelInput()
        {
            _inputContentCancel?.Invoke();
            CloseInputPopHint();
        }

        private void CloseInputPopHint()
        {
            bind.inpt_inputContent.text = null;
            bind.text_inputTitle.text = null;
            SetPopState(false, bind.obj_inputPop);
        }
        
        /// <summary>
        /// Keeps confirm disabled while the field is null or empty, so the button cannot be pressed
        /// without text.
        /// </summary>
        private void UpdateInputPopHint()
        {
            if (!bind.obj_inputPop.activeSelf)
                return;
            bind.btn_inputConfirm.interactable = !string.IsNullOrEmpty(bind.inpt_inputContent.text);
        }
        #endregion

        #region 游戏提示框

        /// <summary>
        /// The text is always replaced, but an already visible toast keeps its original timer, so
        /// it still closes one second after it first appeared.
        /// </summary>
        public void OpenGameHint(string hint)
        {
            bind.text_hint.text = hint;
            if (bind.obj_hint.activeSelf)
                return;
            bind.obj_hint.SetActive(true);
            Invoke(nameof(CloseGameHint), 1f);
        }

        public void CloseGameHint()
        {
            bind.text_hint.text = null;
            bind.obj_hint.SetActive(false);
        }
        #endregion

        #region Loading

        /// <summary>
        /// Restarts the 0.2 s delay on each call; if CloseLoading runs within that time the cover
        /// never appears.
        /// </summary>
        public void OpenLoading()
        {
            if (_loadingCor != null)
            {
                StopCoroutine(_loadingCor);
            }

            _loadingCor = StartCoroutine(DelayOpenLoading());
        }

        private IEnumerator DelayOpenLoading()
        {
            yield return new WaitForSeconds(0.2f);
            bind.obj_loading.SetActive(true);
        }

        public void CloseLoading()
        {
            if (_loadingCor != null)
            {
                StopCoroutine(_loadingCor);
            }
            
            bind.obj_loading.SetActive(false);
        }
        #endregion
        
        #region 视频
        
        /// <summary>
        /// A null preview is tinted black; a given texture gets a white tint so it shows its own
        /// colours. The path is set, then opened with the player's configured location and
        /// auto-start flag, and playback starts.
        /// </summary>
        public void OpenMovieView(string movieUrl,Texture2D preview=null)
        {
            bind.obj_movie.SetActive(true);
            bind.rimg_moviePreview.color = preview == null ? Color.black : Color.white;
            bind.rimg_moviePreview.texture = preview;
            if (_mediaPlayer == null)
            {
                _mediaPlayer = transform.GetComponent<RenderHeads.Media.AVProVideo.MediaPlayer>();
            }
            _mediaPlayer.m_VideoPath = movieUrl;
            _mediaPlayer.OpenVideoFromFile(_mediaPlayer.m_VideoLocation, _mediaPlayer.m_VideoPath, _mediaPlayer.m_AutoStart);
            _mediaPlayer.Control.Play();
        }

        public void CloseMovieView()
        {
            _mediaPlayer.Stop();
            bind.obj_playerIcon.SetActive(false);
            bind.obj_movie.SetActive(false);
            bind.text_movieProgress.text = "";
        }

        /// <summary>
        /// Runs only while the movie panel is shown and playing. Times are truncated to whole
        /// seconds: 125300 ms gives 125 s, 125 / 60 = 2 and 125 % 60 = 5, shown as "02:05"; the
        /// label reads current/total, such as "00:42/02:05".
        /// </summary>
        private void UpdateMediaPlayer()
        {
            if (!bind.obj_movie.activeSelf)
                return;
            if (!_mediaPlayer.Control.IsPlaying())
                return;
            var totalSec = (int)_mediaPlayer.Info.GetDurationMs() / 1000;
            string totalStr = $"{Mathf.CeilToInt(totalSec / 60):D2}:{Mathf.CeilToInt(totalSec % 60):D2}";
            var currentSec = (int)_mediaPlayer.Control.GetCurrentTimeMs() / 1000;
            string currentStr = $"{Mathf.CeilToInt(currentSec / 60):D2}:{Mathf.CeilToInt(currentSec % 60):D2}";
            bind.text_movieProgress.text = currentStr+"/"+totalStr;

        }

        /// <summary>
        /// Toggles between playing and paused, showing obj_playerIcon while paused; in any other
        /// player state nothing happens.
        /// </summary>
        public void SetMovieState()
        {
            if (_mediaPlayer.Control.IsPlaying())
            {
                bind.obj_playerIcon.SetActive(true);
                _mediaPlayer.Pause();
            }else if (_mediaPlayer.Control.IsPaused())
            {
                bind.obj_playerIcon.SetActive(false);
                _mediaPlayer.Play();
            }
        }
        #endregion
        
    }
}
