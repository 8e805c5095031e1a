// Stand-in for the engine's player loop: runs Start, FixedUpdate, Update, coroutines, Invoke timers
// and LateUpdate once a frame for every live behaviour, and advances Time. The Player stand-in and
// the tests drive it with RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Scheduler
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float at, Action action)> timers = new List<(float, Action)>();
        static List<Action> endOfFrame = new List<Action>();
        static readonly List<(MonoBehaviour owner, string method, float at, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();

        /// <summary>Runs one frame of every live behaviour, then the scene loads asked for during it, and
        /// advances Time by Time.deltaTime.</summary>
        public static void RunFrame()
        {
            List<Behaviour> live = LiveBehaviours();
            foreach (Behaviour b in live)
                if (!b.started && IsLive(b)) { b.started = true; Messages.Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, right before Update, while Unity runs
            // it on a fixed timestep, zero or several times in one frame depending on the frame's
            // length.
            foreach (Behaviour b in live) if (IsLive(b)) Messages.Call(b, "FixedUpdate");
            foreach (Behaviour b in live) if (IsLive(b)) Messages.Call(b, "Update");
            foreach (var t in timers.Where(t => t.at <= Time.time).ToList()) { timers.Remove(t); Guard(t.action); }
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner == null) continue;
                if (inv.repeat > 0f) invokes.Add((inv.owner, inv.method, inv.at + inv.repeat, inv.repeat));
                Messages.Call(inv.owner, inv.method);
            }
            foreach (Coroutine c in coroutines.ToList()) if (!c.done && !(c.waiting is WaitForEndOfFrame)) Step(c, false);
            foreach (Behaviour b in live) if (IsLive(b)) Messages.Call(b, "LateUpdate");
            foreach (Coroutine c in coroutines.ToList()) if (!c.done && c.waiting is WaitForEndOfFrame) Step(c, true);
            List<Action> end = endOfFrame;
            endOfFrame = new List<Action>();
            foreach (Action a in end) Guard(a);
            SceneManagement.SceneManager.ProcessPendingLoads();
            Time.Advance();
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception ex) { Debug.LogException(ex); }
        }

        static bool IsLive(Behaviour b) { return b != null && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy; }

        static List<Behaviour> LiveBehaviours()
        {
            return GameObject.All.ToList().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Behaviour>()).Where(IsLive).ToList();
        }

        internal static void After(float seconds, Action action) { timers.Add((Time.time + seconds, action)); }
        internal static void EndOfFrame(Action action) { endOfFrame.Add(action); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(c);
            Step(c, false);
            return c;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.waiting;
            if (w == null) return true;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (w is WaitForSeconds s) return Time.time >= s.until;
            if (w is Coroutine inner) return inner.done;
            if (w is CustomYieldInstruction y) return !y.keepWaiting;
            if (w is AsyncOperation op) return op.isDone;
            // WaitForFixedUpdate falls through to here, so it resumes in the next frame's
            // coroutine pass after Update, while Unity resumes it right after the next
            // FixedUpdate.
            return true;
        }

        static void Step(Coroutine c, bool endOfFrame)
        {
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
            if (!Ready(c, endOfFrame)) return;
            try
            {
                if (!c.routine.MoveNext()) { Finish(c); return; }
            }
            catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds s) s.until = Time.time + s.seconds;
            if (y is IEnumerator nested && !(y is CustomYieldInstruction)) y = Start(c.owner, nested, null);
            c.waiting = y;
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        internal static void Stop(Coroutine c) { if (c != null) Finish(c); }
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.routine == routine).ToList()) Finish(c);
        }
        internal static void Stop(MonoBehaviour owner, string method)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.method == method).ToList()) Finish(c);
        }
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (ReferenceEquals(owner, null)) return;
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) Finish(c);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) { invokes.Add((owner, method, Time.time + time, repeat)); }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method)); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object waiting;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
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
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
}
