/*
 * Stand-in for NGUI's controls: UIButton, UIToggle, UIInput, UIPopupList and UIProgressBar/UISlider.
 * Each keeps its value and runs its onChange list when the value changes, as NGUI does (a toggle
 * also when it starts); a toggle turned on turns off the others of its group. NGUIHost clicks,
 * types and chooses on them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// isEnabled reads and writes only this component's enabled flag; NGUI's UIButton also takes the
/// object's collider into account.
/// </summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }
}

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    static UIToggle current;

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool startsActive;
    bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value)
            {
                Set(value, true);
            }
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void Start()
    {
        if (mStarted)
        {
            return;
        }
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive, true);
    }

    public void Set(bool state, bool notify)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            foreach (UIToggle cb in list.ToArray())
            {
                if (cb != null && cb != this && cb.group == group)
                {
                    cb.Set(false, true);
                }
            }
        }
        mIsActive = state;
        if (notify && current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}

public class UIInput : MonoBehaviour
{
    static UIInput current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            if (current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }

    // The project's copy of NGUI dealt with the characters of a Chinese input method here; typed
    // text reaches this stand-in whole (NGUIHost.Type), so there is nothing to deal with.
    public void SetOpenChinessInputCharDeal(bool open)
    {
    }
}

public class UIPopupList : MonoBehaviour
{
    static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value)
            {
                return;
            }
            mSelectedItem = value;
            if (value != null && current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0)
        {
            value = items[0];
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;

    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return mValue; }
        // Setting the value only clamps it to 0-1; NGUI's progress bar also runs its onChange list
        // and updates its foreground widget.
        set { mValue = Math.Clamp(value, 0f, 1f); }
    }
}

public class UISlider : UIProgressBar
{
}
