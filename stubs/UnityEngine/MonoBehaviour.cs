// Stands in for the Unity engine (UnityEngine.dll): MonoBehaviour, coroutines, Invoke and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's MonoBehaviour, this one has no static print method and no useGUILayout
    /// property.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, running;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.startCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Host.callByName(this, methodName, value, value != null) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Host.startCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Host.stopCoroutines(this, c => c.method == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.stopCoroutines(this, c => c.routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host.stopCoroutines(this, c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Host.stopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Host.invoke(this, methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Host.cancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Host.cancelInvoke(this, methodName);
        }

        public bool IsInvoking()
        {
            return Host.isInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Host.isInvoking(this, methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal bool waitInEndOfFrame;
        internal double resumeAt;
        internal volatile bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unlike Unity's AsyncOperation, this one has no completed event and no priority property.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool done;
        internal float prog;
        internal string scene;

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : prog; } }
        public bool allowSceneActivation { get; set; } = true;

        internal void finish()
        {
            prog = 1f;
            done = true;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>
    /// Unlike Unity's AssetBundleRequest, this one has only asset and no allAssets array.
    /// </summary>
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
