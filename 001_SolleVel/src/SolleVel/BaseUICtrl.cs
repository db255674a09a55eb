/*
 * Gives a UI component a lifecycle. Init runs OnInit only once. Open and Close both call Init
 * first, then set State and call OnOpen or OnClose, which by default show or hide the object.
 * Subclasses override the On hooks and reach the ViewController through the lazily cached View
 * property.
 */
using QFramework;
using UnityEngine;
using GF;

namespace SolleVel
{
    public class BaseUICtrl : GMono, IUI
    {
        private ViewController view;
        private bool isInited;
        public UIState State { get; set; }
        public ViewController View
        {
            get
            {
                // While no ViewController is attached, the lookup repeats on every access, logging
                // an error and returning null each time.
                if (view == null)
                {
                    view = this.GetComponent<ViewController>();
                    if (view == null)
                    {
                        Debug.LogError("查找不到ViewController组件");
                    }
                }
                return view;
            }
        }

        public void Init(IData uiData = null)
        {
            if (isInited)
            {
                return;
            }
            // isInited is set only inside the base OnInit, so an override that skips base.OnInit
            // runs again on every Open and Close.
            OnInit(uiData);
        }

        public IUI Open(IData uiData = null)
        {
            Init(uiData);
            State = UIState.Open;
            OnOpen(uiData);
            return this;
        }

        public void Close()
        {
            Init();
            State = UIState.Close;
            OnClose();
        }

        /// <summary>
        /// 初始化时候的处理
        /// </summary>
        /// <param name="uiData"></param>
        protected virtual void OnInit(IData uiData = null)
        {
            isInited = true;
        }

        /// <summary>
        /// 打开时候的处理
        /// </summary>
        /// <param name="uiData"></param>
        protected virtual void OnOpen(IData uiData = null)
        {
            Show();
        }


        /// <summary>
        /// 关闭时候的处理
        /// </summary>
        protected virtual void OnClose()
        {
            Hide();
        }

        protected override void OnBeforeDestroy()
        {

        }
    }
}
