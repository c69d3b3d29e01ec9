/*
 * Provides two message panels. ConfirmPanel switches among a plain window with zero to two
 * buttons, a success window and a tips window with an optional QR code; a button press runs a
 * stored confirm or cancel action, and a delay can make the panel confirm itself. ConfirmPanel2
 * shows two text lines and can close itself after a delay. Both keep an uncover flag: while a
 * message shown with useUncover is up, show calls without it are ignored and an unforced hide does
 * nothing, until a button press or the timer closes it.
 */
using UnityEngine;
using System;

namespace BookGame
{
    public class ConfirmPanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; callers reach the panel only through this field.
        /// </summary>
        public static ConfirmPanel instance;

        // 按钮个数: 0, 1, 2
        public enum PanelType
        {
            /// <summary>
            /// Cast to int, these give button counts 0, 1 and 2 for the int overloads.
            /// </summary>
            None,
            Right,
            RightLeft
        }

        private GameObject window;
        private UILabel labelTitle;
        private GameObject btnConfirm;
        private GameObject btnCancel;

        private GameObject succedWindow;
        private UILabel labelSuccedTitle;
        private GameObject btnSuccedConfirm;
        private GameObject btnSuccedCancel;

        /// <summary>
        /// Set by show. showTips replaces only onConfirm and leaves any earlier onCancel in place.
        /// </summary>
        private Action onConfirm;
        private Action onCancel;

        private GameObject tipsWindow;
        private UILabel labTipsTitle;
        private GameObject objTips;
        private GameObject btnTipsCon;
        private GameObject objRegister;
        private GameObject btnRegCon;
        private UITexture textureQr;

        /// <summary>
        /// True while the current message was shown with useUncover. It blocks show calls without
        /// useUncover and any unforced hide.
        /// </summary>
        private bool uncover;

        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
            labelTitle = window.transform.Find("Title").GetComponent<UILabel>();
            btnConfirm = window.transform.Find("ConfirmButton").gameObject;
            btnCancel = window.transform.Find("CancelButton").gameObject;

            succedWindow = transform.Find("SuccessWindow").gameObject;
            labelSuccedTitle = succedWindow.transform.Find("Title").GetComponent<UILabel>();
            btnSuccedConfirm = succedWindow.transform.Find("ConfirmButton").gameObject;
            btnSuccedCancel = succedWindow.transform.Find("CancelButton").gameObject;

            tipsWindow = transform.Find("TipsWindow").gameObject;
            labTipsTitle = tipsWindow.transform.Find("Title").GetComponent<UILabel>();
            btnTipsCon = tipsWindow.transform.Find("ConfirmButton").gameObject;
            objTips = tipsWindow.transform.Find("Tips").gameObject;
            objRegister = tipsWindow.transform.Find("Register").gameObject;
            textureQr = objRegister.transform.Find("Texture").GetComponent<UITexture>();
        }

        void Start()
        {
            UIEventListener.Get(btnConfirm).onClick = delegate(GameObject go) {
                clkConfirm();
            };
            UIEventListener.Get(btnCancel).onClick = delegate(GameObject go) {
                clkCancel();
            };
            UIEventListener.Get(btnSuccedConfirm).onClick = delegate (GameObject go) {
                clkConfirm();
            };

            // The tips window's button runs the same confirm path, so it calls the action passed
            // to showTips.
            UIEventListener.Get(btnTipsCon).onClick = delegate (GameObject go) {
                clkConfirm();
            };
        }

        /// <summary>
        /// Chosen for an int button count; a bool second argument selects the isSuccess overload
        /// instead.
        /// </summary>
        public void show(string title, int btnCount, float delay)
        {
            show(title, btnCount, null, null, false, delay);
        }

        /// <summary>
        /// Plain messages are dropped while the success window is visible. A count of 1 centres the
        /// confirm button at x 0; 2 moves it to x -200 beside cancel; 0 hides both. Any other count
        /// leaves the buttons as they were.
        /// </summary>
        public void show(string title, int btnCount = 1, Action clkConfirm = null, Action clkCancel = null, bool useUncover = false, float delay = 0, bool isSuccess = false)
        {
            if (!isSuccess)
            {
                if (succedWindow.gameObject.activeInHierarchy)
                    return;

                if (uncover && !useUncover)
                    return;
                uncover = useUncover;
                labelTitle.text = title;
                this.onConfirm = clkConfirm;
                this.onCancel = clkCancel;

                window.SetActive(true);
                succedWindow.SetActive(false);
                tipsWindow.SetActive(false);
                if (btnCount == 1)
                {
                    btnConfirm.transform.localPosition = new Vector3(0, -240, 0);
                    btnConfirm.gameObject.SetActive(true);
                    btnCancel.gameObject.SetActive(false);
                }
                else if (btnCount == 2)
                {
                    btnConfirm.transform.localPosition = new Vector3(-200, -240, 0);
                    btnConfirm.gameObject.SetActive(true);
                    btnCancel.gameObject.SetActive(true);
                }
                else if (btnCount == 0)
                {
                    btnConfirm.gameObject.SetActive(false);
                    btnCancel.gameObject.SetActive(false);
                }
            }
            else
            {
                if (uncover && !useUncover)
                    return;
                uncover = useUncover;
                labelSuccedTitle.text = title;
                this.onConfirm = clkConfirm;
                this.onCancel = clkCancel;

                window.SetActive(false);
                succedWindow.SetActive(true);
                tipsWindow.SetActive(false);
                if (btnCount == 1)
                {
                    btnSuccedConfirm.gameObject.SetActive(true);
                }
                else if (btnCount == 2)
                {
                    // Returns after the success window is already shown, so no auto-confirm is
                    // scheduled and any earlier pending one is left running.
                    return;
                }
                else if (btnCount == 0)
                {
                    btnSuccedConfirm.gameObject.SetActive(false);
                }
            }

            // Cancels the previous message's pending auto-confirm so it cannot close this one.
            // With delay 5, the message confirms itself five seconds later and runs onConfirm.
            CancelInvoke("clkConfirm");
            if(delay > 0)
            {
                this.Invoke("clkConfirm", delay);
            }
        }

        public void show(string title, PanelType type, float delay)
        {
            show(title, (int)type, delay);
        }

        public void show(string title, PanelType type, Action clkConfirm = null, Action clkCancel = null, bool useUncover = false, float delay = 0, bool isSuccess = false)
        {
            show(title, (int)type, clkConfirm, clkCancel, useUncover, delay, isSuccess);
        }

        public void show(string title, bool isSuccess, float delay = 0)
        {
            show(title, 1, null, null, false, delay, isSuccess);
        }

        /// <summary>
        /// uncover is cleared before hide so that hide's guard lets the close through. The action
        /// runs after the windows are hidden, so it can open a new message.
        /// </summary>
        private void clkConfirm()
        {
            uncover = false;
            hide();
            if (onConfirm != null)
                onConfirm();
        }

        private void clkCancel()
        {
            uncover = false;
            hide();
            if (onCancel != null)
                onCancel();
        }

        /// <summary>
        /// force closes even an uncover message. CancelInvoke drops every pending auto-confirm.
        /// </summary>
        public void hide(bool force = false)
        {
            if (uncover && !force)
                return;

            CancelInvoke();
            window.SetActive(false);
            succedWindow.SetActive(false);
            tipsWindow.SetActive(false);
        }

        /// <summary>
        /// Ignores the uncover flag and schedules no timer. Type 1 shows the tips object. Type 2
        /// shows the register object, and a non-null qrstring is encoded into the QR texture. Other
        /// types leave both objects as they were.
        /// </summary>
        public void showTips(string title, int type = 1, string qrstring= null, Action clkConfirm = null)
        {
            window.SetActive(false);
            succedWindow.SetActive(false);
            tipsWindow.SetActive(true);
            labTipsTitle.text = title;
            this.onConfirm = clkConfirm;

            if (type == 1)
            {
                objTips.SetActive(true);
                objRegister.SetActive(false);
            }
            else if (type == 2)
            {
                objTips.SetActive(false);
                objRegister.SetActive(true);

                if(qrstring != null)
                {
                    QRCodeEncodeController ctrl = new QRCodeEncodeController();
                    textureQr.mainTexture = ctrl.ShowCode(qrstring);
                }
            }
        }
    }


    /// <summary>
    /// Follows the same uncover and delayed auto-close rules as ConfirmPanel, but registers no
    /// click handlers and runs no callback. It closes through its timer or through hide.
    /// </summary>
    public class ConfirmPanel2 : MonoBehaviour
    {
        public static ConfirmPanel2 instance;
        private GameObject window;
        private UILabel labelTitle1;
        private UILabel labelTitle2;

        private bool uncover;

        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
            labelTitle1 = window.transform.Find("Title1").GetComponent<UILabel>();
            labelTitle2 = window.transform.Find("Title2").GetComponent<UILabel>();
        }

        public void show(string title1 = "", string title2 = "", bool useUncover = false, float delay = 0)
        {
            if (uncover && !useUncover)
            {
                return;
            }
            uncover = useUncover;

            labelTitle1.text = title1;
            labelTitle2.text = title2;
            window.SetActive(true);

            // A new message cancels the previous one's timer. ChapterPanel passes 5, so its
            // cooldown notices close after five seconds.
            CancelInvoke("clkConfirm");
            if (delay > 0)
            {
                this.Invoke("clkConfirm", delay);
            }
        }

        private void clkConfirm()
        {
            uncover = false;
            hide();
        }

        public void hide(bool force = false)
        {
            if (uncover && !force)
                return;

            CancelInvoke();
            window.SetActive(false);
        }
    }
}
