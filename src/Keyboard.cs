/*
 * Provides an on-screen text-entry keyboard. show opens it with an initial value and a completion
 * callback; key cells append their label text, and Done hands the full string to the callback.
 * Mode 0 echoes the text as typed and mode 1 shows one "*" per key press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Keyboard: MonoBehaviour
{
    public static Keyboard instance = null;
    public UILabel inputLabel;
    public GameObject window;
    public GameObject keyCaps;
    public GameObject keyDel;
    public GameObject keyDone;
    public GameObject keyBack;

    public List<UILabel> letterLabelList = new List<UILabel>();

    public string inputString;
    public string showString;
    public int inputType;

    private const int MAX_SIZE = 32;
    
    private bool isLower = true;
    private Action<string> onInputFinish;   // 输入完成后的回调

    void Awake()
    {
        // The first Keyboard to wake keeps the instance slot; later ones do not replace it.
        if (null == instance)
        {
            instance = this;
        }
    }

    void Start()
    {
        UIEventListener.Get(keyCaps).onClick = (go) => { onCapsClick(); };
        UIEventListener.Get(keyDel).onClick = (go) => { onDeleteClick(); };
        UIEventListener.Get(keyDone).onClick = (go) => { onClickDone(); };
        UIEventListener.Get(keyBack).onClick = (go) => { onClickBack(); };
    }

    void OnEnable()
    {   // 打开界面时会将字母切回到小写字母的状态
        // The labels are rewritten only when they are in upper case.
        if (false == isLower)
        {
            isLower = true;
            setLetterType(isLower);
        }
    }

    /// <summary>
    /// 界面打开方法
    /// </summary>
    /// <param name="inputType"></param>
    /// <param name="value"></param>
    public void show(int inputType, string value,Action<string> callback)
    {
        onInputFinish = callback;
        // For any inputType other than 0 or 1, the label is left as it was, but input is still
        // collected.
        inputString = value;
        showString = string.Empty;

        window.SetActive(true);
        this.inputType = inputType;
        if (0 == inputType) // 显示原文
        {
            inputLabel.text = inputString;
            showString = inputString;
        }
        else if (1 == inputType)    // 显示密文
        {
            // Masked mode shows one "*" per character of the initial value.
            for (int i = 0; i < inputString.Length; i++)
            {
                showString += "*";
            }
            inputLabel.text = showString;
        }
    }

    /// <summary>
    /// 点击键盘
    /// </summary>
    /// <param name="keyLabel"></param>
    public void onKeyDown(UILabel keyLabel)
    {
        // Input stops growing once inputString reaches 32 characters.
        if (inputString.Length >= MAX_SIZE)
        {
            return;
        }

        // The key label's current text is appended, so the caps state set by setLetterType decides
        // the case of the typed letter.
        inputString = inputString + keyLabel.text;

        if (0 == inputType)
        {
            showString = inputString;
            inputLabel.text = showString;
        }
        else if (1 == inputType)
        {
            showString = showString + "*";
            inputLabel.text = showString;
        }
    }
    /// <summary>
    /// 删除单个输入文字
    /// </summary>
    void onDeleteClick()
    {
        if (inputString.Length > 0)
        {
            inputString = inputString.Substring(0, inputString.Length - 1);
        }
        else
        {
            return;
        }

        if (0 == inputType)
        {
            inputLabel.text = inputString;
        }
        else if(1 == inputType)
        {
            // Trims the mask to the new input length: "abc" shown as "***" becomes "ab" shown as
            // "**".
            showString = showString.Substring(0, inputString.Length);
            inputLabel.text = showString;
        }
    }
    /// <summary>
    /// 切换大小写状态
    /// </summary>
    void onCapsClick()
    {
        isLower = !isLower;
        setLetterType(isLower);
    }
    /// <summary>
    /// 确定文本输入
    /// </summary>
    void onClickDone()
    {
        if (null != onInputFinish)
        {
            onInputFinish(inputString);
            // The callback is cleared after one use, so a second Done before the next show calls
            // nothing.
            onInputFinish = null;
        }

        window.SetActive(false);
    }
    /// <summary>
    /// 取消输入文本
    /// </summary>
    void onClickBack()
    {
        // Cancelling discards the text without calling the callback; the callback stays set until
        // the next show replaces it.
        inputString = string.Empty;
        showString = string.Empty;
        inputLabel.text = string.Empty;

        window.SetActive(false);
    }

    /// <summary>
    /// Changes the key labels' own text, which is what onKeyDown later appends.
    /// </summary>
    void setLetterType(bool isLower)
    {
        if (isLower)
        {
            for (int i = 0; i < letterLabelList.Count; i++)
            {
                letterLabelList[i].text = letterLabelList[i].text.ToLower();
            }
        }
        else
        {
            for (int i = 0; i < letterLabelList.Count; i++)
            {
                letterLabelList[i].text = letterLabelList[i].text.ToUpper();
            }
        }
    }
}
