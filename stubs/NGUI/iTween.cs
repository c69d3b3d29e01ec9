/*
 * Stand-in for the iTween animation library, scaling only (ScaleTo): an iTween component added to
 * the object waits its delay, then scales it from its scale at that moment to the target over its
 * time (easing by its easetype), and removes itself; looptype "pingPong" goes back and forth
 * until removed. A tween that starts ends the running one of the same object, as iTween does.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutExpo,
        easeInOutSine,
        easeOutCubic,
    }

    [SerializeField] Hashtable args;
    [SerializeField] float wait;
    [SerializeField] float time = 1f;
    [SerializeField] bool pingPong;
    [SerializeField] EaseType ease = EaseType.easeOutExpo;
    float elapsed;
    bool running;
    Vector3 from;
    Vector3 to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        if (args.Contains("time"))
        {
            tween.time = Convert.ToSingle(args["time"]);
        }
        if (args.Contains("delay"))
        {
            tween.wait = Convert.ToSingle(args["delay"]);
        }
        if (args.Contains("easetype"))
        {
            // Only an EaseType value works here, and a string name fails the cast, while iTween
            // also accepts the ease type's name as a string.
            tween.ease = (EaseType)args["easetype"];
        }
        // Only the string "pingPong" loops here; "loop" or any other value plays once, whereas
        // iTween also supports "loop" and LoopType values.
        tween.pingPong = string.Equals(args["looptype"] as string, "pingPong", StringComparison.OrdinalIgnoreCase);
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (!running)
        {
            wait -= dt;
            if (wait > 0f)
            {
                return;
            }
            dt = -wait;
            running = true;
            foreach (iTween other in GetComponents<iTween>())
            {
                if (other != this && other.running)
                {
                    other.enabled = false;
                    Destroy(other);
                }
            }
            from = transform.localScale;
            to = args.Contains("scale") ? (Vector3)args["scale"] : from;
            if (args.Contains("x"))
            {
                to.x = Convert.ToSingle(args["x"]);
            }
            if (args.Contains("y"))
            {
                to.y = Convert.ToSingle(args["y"]);
            }
            if (args.Contains("z"))
            {
                to.z = Convert.ToSingle(args["z"]);
            }
        }
        elapsed += dt;
        float p = time > 0f ? elapsed / time : 1f;
        if (pingPong)
        {
            p %= 2f;
            if (p > 1f)
            {
                p = 2f - p;
            }
        }
        else if (p >= 1f)
        {
            transform.localScale = to;
            running = false;
            enabled = false;
            Destroy(this);
            return;
        }
        transform.localScale = from + (to - from) * curve(p);
    }

    float curve(float p)
    {
        switch (ease)
        {
            case EaseType.easeInOutSine:
                return (float)(-0.5 * (Math.Cos(Math.PI * p) - 1));
            case EaseType.easeOutCubic:
                p -= 1f;
                return p * p * p + 1f;
            default:
                return (float)(1 - Math.Pow(2, -10 * p));
        }
    }
}
