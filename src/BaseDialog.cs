/*
 * Shows a popup with optional title and message and a review and cancel button, then reports
 * through closedHandler which one was chosen. Callers set the text, hide any unwanted button, then
 * call Show. Choosing review opens the native review page, saves the reviewed flag and, on iPhone
 * only, opens Hard mode before the dialog closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace NekoKaidan
{
    public class BaseDialog : MonoBehaviour
    {
        /// <summary>
        /// Called with true after the review button and false after cancel; may be left null.
        /// </summary>
        public Action<bool> closedHandler;

        public Text titleText;

        public Text messageText;

        public Button reviewButton;

        public Button cancelButton;

        public void SetTitle(string title)
        {
            // Setting a title also reactivates it if HideTitle had hidden it.
            this.titleText.text = title;
            this.titleText.gameObject.SetActive(true);
        }

        public void HideTitle()
        {
            this.titleText.gameObject.SetActive(false);
        }

        public void SetMessage(string message)
        {
            this.messageText.text = message;
            this.messageText.gameObject.SetActive(true);
        }

        public void HideReviewButton()
        {
            this.reviewButton.gameObject.SetActive(false);
        }

        public void HideCancelButton()
        {
            this.cancelButton.gameObject.SetActive(false);
        }

        public void Show()
        {
            base.gameObject.SetActive(true);
        }

        private void Close(bool isReviewed)
        {
            // The handler runs before the dialog is deactivated.
            if (this.closedHandler != null)
            {
                this.closedHandler(isReviewed);
            }

            base.gameObject.SetActive(false);
        }

        private void ShowReviewPage()
        {
            NativePlugin.ShowReviewPage();
            Belravio.Singleton<PlayerPrefsManager>.Instance.SetReviewed(true);
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Belravio.Singleton<GameManager>.Instance.OpenMode(Mode.Hard);
            }
        }

        public void OnClickReviewButton()
        {
            Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
            this.ShowReviewPage();
            // The reviewed flag is already saved when closedHandler receives true.
            this.Close(true);
        }

        public void OnClickCancelButton()
        {
            Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
            this.Close(false);
        }
    }
}
