/*
 * Stand-in for NGUI's tweens: UITweener, TweenPosition and TypewriterEffect. A tween moves from its
 * start to its end over its duration, one step each frame (Time.deltaTime), then stops and runs
 * onFinished. A typewriter shows its label's text charsPerSecond characters a second.
 * TypewriterEffect.ResetToBeginning(string) is the project's own addition to NGUI: it starts
 * typing the given text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseOut,
    }

    public Method method = Method.Linear;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    bool mForward = true;

    public float tweenFactor
    {
        get { return mFactor; }
    }

    /// <summary>
    /// Each tween runs once, forward or in reverse, at scaled time with no start delay; NGUI's
    /// tweens also offer Loop and PingPong styles, a delay and unscaled time.
    /// </summary>
    protected void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor = Math.Clamp(mForward ? mFactor + step : mFactor - step, 0f, 1f);
        bool finished = duration <= 0f || (mForward ? mFactor >= 1f : mFactor <= 0f);
        Sample(mFactor, finished);
        if (!finished)
        {
            return;
        }
        enabled = false;
        List<EventDelegate> finishedList = onFinished;
        onFinished = new List<EventDelegate>();
        EventDelegate.Execute(finishedList);
        foreach (EventDelegate ed in finishedList)
        {
            if (ed != null && !ed.oneShot && !onFinished.Contains(ed))
            {
                onFinished.Add(ed);
            }
        }
    }

    void Sample(float factor, bool isFinished)
    {
        float val = method == Method.EaseOut ? (float)Math.Sin(0.5 * Math.PI * factor) : factor;
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward()
    {
        mForward = true;
        enabled = true;
    }

    public void PlayReverse()
    {
        mForward = false;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        EventDelegate.Add(onFinished, del);
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mFactor = 0f;
        comp.mForward = true;
        comp.duration = duration;
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    [SerializeField] bool worldSpace;

    Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace)
            {
                transform.position = value;
            }
            else
            {
                transform.localPosition = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin(go, duration, pos, false);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.worldSpace = worldSpace;
        comp.from = comp.value;
        comp.to = pos;
        return comp;
    }
}

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    UILabel mLabel;
    string mFullText = "";
    float mOffset;
    bool mReset = true;
    bool mActive;

    void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    public void ResetToBeginning(string text)
    {
        GetComponent<UILabel>().text = text;
        mReset = true;
        mActive = true;
    }

    void Update()
    {
        if (!mActive)
        {
            return;
        }
        if (mReset)
        {
            mReset = false;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel.text ?? "";
            mOffset = 0f;
        }
        mOffset += charsPerSecond > 0 ? charsPerSecond * Time.deltaTime : mFullText.Length;
        int shown = Math.Min((int)mOffset, mFullText.Length);
        // The cut counts every character of the text, colour tags included, so a tag can show
        // half-typed; NGUI's typewriter skips over encoded symbols.
        mLabel.text = mFullText.Substring(0, shown);
        if (shown >= mFullText.Length)
        {
            mActive = false;
        }
    }
}
