namespace FenbeNia
{
    using System;
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// Framework UI on the UI Root: the message popup, the notice, the toast, the screen fade and the
    /// ad banner. Without scene files it makes its objects itself, as children of the UI Root.
    /// </summary>
    public class UIFramework : PrinoToSingletonGameObject<UIFramework>
    {
        #region // variable ----------
        public enum ButtonType
        {
            one,    // OK
            two,    // OK, cancel
        }

        public GameObject popup;
        public UILabel lblPopupTitle;
        public UILabel lblPopupMsg;
        public GameObject btnPopupCancel;
        public GameObject notice;
        public UILabel lblNotice;
        /// <summary>
        /// Keeps the last toast text after the toast hides.
        /// </summary>
        public UILabel lblToast;
        public UIWidget fade;

        Action<object> onOk;
        Action<object> onCancel;
        int fadeId;
        Coroutine noticeShow;
        Coroutine toastShow;
        #endregion

        #region // func ----------
        protected override void Awake()
        {
            base.Awake();

            // The panels start hidden; the back key closes the popup through its layer.
            popup = Add("Panel_popup", gameObject);
            popup.SetActive(false);
            popup.AddComponent<Layer_PrinotoPopup>();
            lblPopupTitle = Add("popup_lblTitle", popup).AddComponent<UILabel>();
            lblPopupMsg = Add("popup_lblMsg", popup).AddComponent<UILabel>();
            Add("popupOk", popup);
            btnPopupCancel = Add("popupCancel", popup);
            notice = Add("Panel_notice", gameObject);
            notice.SetActive(false);
            lblNotice = Add("notice_lbl", notice).AddComponent<UILabel>();
            lblToast = Add("Panel_toast", gameObject).AddComponent<UILabel>();
            lblToast.gameObject.SetActive(false);
            fade = Add("Panel_fade", gameObject).AddComponent<UIWidget>();
            fade.color = new Color(0f, 0f, 0f, 0f);
            fade.gameObject.SetActive(false);
        }

        static GameObject Add(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        /// <summary>
        /// The message popup. OK (and cancel, for two buttons) closes it, then calls its callback
        /// with null; sound plays the popup sound.
        /// </summary>
        public void OpenPopup(string msg, string title = null, ButtonType buttonType = ButtonType.one, Action<object> onOk = null, Action<object> onCancel = null, bool sound = true)
        {
            lblPopupTitle.text = title ?? string.Empty;
            lblPopupMsg.text = msg;
            btnPopupCancel.SetActive(buttonType == ButtonType.two);
            this.onOk = onOk;
            this.onCancel = onCancel;
            popup.SetActive(true);
            if (sound)
            {
                UIManagerBase<UIManager>.AudioPlay(Constants.mainSFXPu);
            }
        }

        public void ClosePopup()
        {
            popup.SetActive(false);
        }

        /// <summary>
        /// The notice panel (NGUI colour codes in the text); it hides after 3 s.
        /// </summary>
        public void SetNotice(string msg)
        {
            lblNotice.text = msg;
            noticeShow = Show(noticeShow, notice, 3f);
        }

        /// <summary>
        /// A short message that hides after 2 s.
        /// </summary>
        public void SetToast(string msg)
        {
            lblToast.text = msg;
            toastShow = Show(toastShow, lblToast.gameObject, 2f);
        }

        /// <summary>
        /// Shows go for time seconds; a new message restarts the time of the one still shown.
        /// </summary>
        Coroutine Show(Coroutine running, GameObject go, float time)
        {
            if (running != null)
            {
                StopCoroutine(running);
            }
            return StartCoroutine(_Show(go, time));
        }

        IEnumerator _Show(GameObject go, float time)
        {
            go.SetActive(true);
            yield return new WaitForSeconds(time);
            go.SetActive(false);
        }

        /// <summary>
        /// Fades the screen in from black (true) or out to black (false) over time seconds and
        /// returns time. A new fade takes over from one still running.
        /// </summary>
        public float AniFadeIn(bool fadeIn, float time = 2f)
        {
            StartCoroutine(Fade(++fadeId, fadeIn ? 0f : 1f, time));
            return time;
        }

        /// <summary>
        /// Out to black and back in, each half of time.
        /// </summary>
        public void AniFadeInOut(float time)
        {
            StartCoroutine(FadeInOut(++fadeId, time / 2f));
        }

        IEnumerator FadeInOut(int id, float half)
        {
            yield return StartCoroutine(Fade(id, 1f, half));
            yield return StartCoroutine(Fade(id, 0f, half));
        }

        IEnumerator Fade(int id, float to, float time)
        {
            float from = fade.alpha;
            float start = Time.time;
            fade.gameObject.SetActive(true);
            while (id == fadeId && Time.time - start < time)
            {
                fade.alpha = Mathf.Lerp(from, to, (Time.time - start) / time);
                yield return null;
            }
            if (id == fadeId)
            {
                fade.alpha = to;
                fade.gameObject.SetActive(to > 0f);
            }
        }

        public void SetActiveBanner(bool show)
        {
            BC21ADLib.ReqADBanner(show);
        }

        void OnClick(GameObject gui)
        {
            if (gui.name == "popupOk" || gui.name == "popupCancel")
            {
                Action<object> act = gui.name == "popupOk" ? onOk : onCancel;
                ClosePopup();
                if (act != null)
                {
                    act(null);
                }
            }
        }
        #endregion
    }
}
