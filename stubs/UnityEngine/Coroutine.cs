// Stands in for Unity's engine part Coroutine and the yield instructions (WaitForSeconds, WaitForEndOfFrame, WaitUntil, AsyncOperation...).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitingFor;
        internal double resumeAt;
        internal int resumeFrame;

        // True when the thing yielded last lets the routine go on now.
        internal bool Ready(bool endOfFrame)
        {
            if (waitingFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (Time.frameCount < resumeFrame) return false;
            if (waitingFor is WaitForSeconds) return Time.scaledClock >= resumeAt - 1e-6;
            if (waitingFor is Coroutine) return ((Coroutine)waitingFor).done;
            if (waitingFor is AsyncOperation) return ((AsyncOperation)waitingFor).isDone;
            if (waitingFor is CustomYieldInstruction) return !((CustomYieldInstruction)waitingFor).keepWaiting;
            // A WaitForFixedUpdate falls through to here, so this stub resumes it on the next
            // ordinary frame. Unity resumes it after the next fixed physics step.
            return true;
        }

        // Ends this routine; one that waits on it goes on at once, as in Unity.
        void Finish()
        {
            done = true;
            foreach (Coroutine c in PlayerLoop.coroutines.ToArray())
                if (c.waitingFor == this && !c.done && !c.owner.m_Destroyed && c.owner.gameObject.activeInHierarchy) c.Step();
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    Finish();
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish();
                return;
            }
            waitingFor = routine.Current;
            resumeFrame = Time.frameCount + (PlayerLoop.inFrame ? 1 : 0);
            if (waitingFor is WaitForSeconds) resumeAt = Time.scaledClock + ((WaitForSeconds)waitingFor).seconds;
            else if (waitingFor is IEnumerator && !(waitingFor is CustomYieldInstruction))
                waitingFor = PlayerLoop.StartCoroutine(owner, (IEnumerator)waitingFor, null);
            if (waitingFor is Coroutine || waitingFor is AsyncOperation || waitingFor is CustomYieldInstruction) resumeFrame = Time.frameCount;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double until;

        public WaitForSecondsRealtime(float time) { until = Time.unscaledClock + time; }

        public override bool keepWaiting { get { return Time.unscaledClock < until - 1e-6; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; }

        public event Action<AsyncOperation> completed;

        public AsyncOperation() { allowSceneActivation = true; }

        internal void Complete()
        {
            isDone = true;
            progress = 1f;
            if (completed != null) completed(this);
        }
    }
}
