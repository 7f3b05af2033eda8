/*
 * Runs two dialogs from one object: a one-button tip box and a two-button confirm box. The Show
 * methods fill in the text and store the callback. The button handlers wired in Start hide the box
 * first and then call the stored callback; the confirm box passes true for confirm and false for
 * cancel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RalvaTix.UI;

namespace RalvaTix.UI
{
    /// <summary>
    /// TipBoxUI
    /// </summary>
    public sealed class TipBoxUI : BaseUI<TipBoxUI>
    {
        /// <summary>
        /// One slot per dialog kind. A second Show call made before the first is answered replaces
        /// the earlier callback, so only the latest caller hears the answer.
        /// </summary>
        Action tipBoxCallback;
        Action<bool> confirmBoxCallback;

        /// <summary>
        /// Start
        /// </summary>
        protected override void Start()
        {
            base.Start();

            //提示框-确认按钮
            GameObject okBtn = transform.FindChild("SingleBox/OkBtn").gameObject;
            // Hiding before the callback runs lets the callback reopen the same box, as the retry
            // prompts do, without it being hidden straight afterwards.
            UIEventListener.Get(okBtn).onClick = go =>
            {
                HideTipBox();
                if (tipBoxCallback != null)
                {
                    tipBoxCallback();
                }
            };

            //确认/取消按钮
            GameObject confirmBtn = transform.FindChild("ConfirmBox/ConfirmBtn").gameObject;
            UIEventListener.Get(confirmBtn).onClick = go =>
            {
                HideConfirmBox();
                if (confirmBoxCallback != null)
                {
                    confirmBoxCallback(true);
                }
            };
            GameObject cancelBtn = transform.FindChild("ConfirmBox/CancelBtn").gameObject;
            UIEventListener.Get(cancelBtn).onClick = go =>
            {
                HideConfirmBox();
                if (confirmBoxCallback != null)
                {
                    confirmBoxCallback(false);
                }
            };
        }

        /// <summary>
        /// ShowTipBox
        /// </summary>
        public void ShowTipBox(string content, Action callback)
        {
            // Children are looked up by path on every call, so SingleBox and SingleBox/Content
            // must exist under this object.
            transform.FindChild("SingleBox").gameObject.SetActive(true);
            transform.FindChild("SingleBox/Content").GetComponent<Text>().text = content;
            // The callback may be null; the OK handler checks before calling it.
            tipBoxCallback = callback;
        }

        /// <summary>
        /// HideTipBox
        /// </summary>
        public void HideTipBox()
        {
            transform.FindChild("SingleBox").gameObject.SetActive(false);
        }

        /// <summary>
        /// ShowConfirmBox
        /// </summary>
        public void ShowConfirmBox(string content, string okText, string cancelText, Action<bool> callback)
        {
            // Button labels are set per call, so each caller picks its own wording, such as retry
            // and quit.
            GameObject confirmBox = transform.FindChild("ConfirmBox").gameObject;
            confirmBox.SetActive(true);
            confirmBox.transform.FindChild("Content").GetComponent<Text>().text = content;
            confirmBox.transform.FindChild("ConfirmBtn/Text").GetComponent<Text>().text = okText;
            confirmBox.transform.FindChild("CancelBtn/Text").GetComponent<Text>().text = cancelText;
            // Not cleared after use; it stays until the next ShowConfirmBox replaces it.
            confirmBoxCallback = callback;
        }

        /// <summary>
        /// HideConfirmBox
        /// </summary>
        public void HideConfirmBox()
        {
            GameObject confirmBox = transform.FindChild("ConfirmBox").gameObject;
            confirmBox.SetActive(false);
        }
    }
}
