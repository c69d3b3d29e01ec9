/*
 * The player's input and screen on the NGUI stand-in (in NGUI, UICamera turns touches into these
 * events). Each holds the mouse button down for the next frame (Input.anyKey), then Click delivers a
 * click as NGUI does: nothing happens for an inactive object, one under
 * a disabled UICamera, one whose collider or UIButton is disabled; else a UIToggle flips (its
 * group respected, onChange run), the UIEventListener's onClick runs, then the OnClick() method of
 * each of the object's components, and EasyTouch reports a simple tap if the object has a
 * collider. Type sets a UIInput's value (or drags a slider to a number 0-1), Choose a
 * UIPopupList's value (onChange runs), and Describe gives what a widget object shows: label text
 * (colour tags removed), [sprite name], input value, slider value, toggle state, popup value, a
 * disabled button; null if nothing.
 * An exception in a game handler goes to Host.errors, as one in an engine message does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUIHost
{
    static readonly Regex symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[bius]|/?sub|/?sup|/?c|/?url(?:=[^\]]*)?)\]");

    public static bool Click(GameObject go)
    {
        Host.PressKey(KeyCode.Mouse0);
        if (!reachable(go))
        {
            return false;
        }
        Collider[] colliders = go.GetComponents<Collider>();
        foreach (Collider c in colliders)
        {
            if (!c.enabled)
            {
                return false;
            }
        }
        foreach (UIButton button in go.GetComponents<UIButton>())
        {
            if (!button.isEnabled)
            {
                return false;
            }
        }
        foreach (UIToggle toggle in go.GetComponents<UIToggle>())
        {
            if (toggle.enabled)
            {
                run(() => toggle.value = !toggle.value);
            }
        }
        foreach (UIEventListener listener in go.GetComponents<UIEventListener>())
        {
            if (listener.onClick != null)
            {
                run(() => listener.onClick(go));
            }
        }
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            for (System.Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (m != null)
                {
                    run((Action)Delegate.CreateDelegate(typeof(Action), mb, m));
                    break;
                }
            }
        }
        if (colliders.Length > 0)
        {
            run(() => HedgehogTeam.EasyTouch.EasyTouch.tap(go));
        }
        return true;
    }

    public static bool Type(GameObject go, string text)
    {
        Host.PressKey(KeyCode.Mouse0);
        if (!reachable(go))
        {
            return false;
        }
        UIInput[] inputs = go.GetComponents<UIInput>();
        foreach (UIInput input in inputs)
        {
            run(() => input.value = text);
        }
        UISlider[] sliders = go.GetComponents<UISlider>();
        if (sliders.Length > 0 && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float v))
        {
            foreach (UISlider slider in sliders)
            {
                slider.value = v;
            }
            return true;
        }
        return inputs.Length > 0;
    }

    public static bool Choose(GameObject go, string item)
    {
        Host.PressKey(KeyCode.Mouse0);
        if (!reachable(go))
        {
            return false;
        }
        UIPopupList[] lists = go.GetComponents<UIPopupList>();
        foreach (UIPopupList list in lists)
        {
            if (list.items.Count > 0 && !list.items.Contains(item))
            {
                return false;
            }
        }
        foreach (UIPopupList list in lists)
        {
            run(() => list.value = item);
        }
        return lists.Length > 0;
    }

    public static string Describe(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return null;
        }
        List<string> parts = new List<string>();
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb is UIButton && !mb.enabled)
            {
                parts.Add("(disabled)");
            }
            if (!mb.enabled || (mb is UIWidget && ((UIWidget)mb).alpha <= 0f))
            {
                continue;
            }
            if (mb is UILabel label)
            {
                string text = symbols.Replace(label.text ?? "", "");
                if (text.Length > 0)
                {
                    parts.Add(text);
                }
            }
            else if (mb is UISprite sprite)
            {
                if (!string.IsNullOrEmpty(sprite.spriteName))
                {
                    parts.Add("[" + sprite.spriteName + "]");
                }
            }
            else if (mb is UIInput input)
            {
                parts.Add("input: " + input.value);
            }
            else if (mb is UIProgressBar bar)
            {
                parts.Add("slider: " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
            }
            else if (mb is UIToggle toggle)
            {
                parts.Add(toggle.value ? "(on)" : "(off)");
            }
            else if (mb is UIPopupList list)
            {
                parts.Add("popup: " + list.value + (list.items.Count > 0 ? " (" + string.Join(" | ", list.items) + ")" : ""));
            }
        }
        return parts.Count > 0 ? string.Join("  ", parts) : null;
    }

    // An error in the game's handler is reported as the engine reports one from a message, and the rest goes on.
    static void run(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            lock (Host.errors)
            {
                Host.errors.Add(e);
            }
            Debug.LogError(e.ToString());
        }
    }

    // Whether a click can reach the object: active, and not under a parent whose UICameras are all disabled.
    static bool reachable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        bool covered = false;
        foreach (UICamera cam in UICamera.list)
        {
            if (cam == null)
            {
                continue;
            }
            Transform root = cam.transform.parent != null ? cam.transform.parent : cam.transform;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t == root)
                {
                    if (cam.enabled)
                    {
                        return true;
                    }
                    covered = true;
                    break;
                }
            }
        }
        return !covered;
    }
}
