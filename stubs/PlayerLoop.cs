// Stand-in for the Unity engine's frame loop: Time, coroutines and their yield instructions,
// delayed destroys, and the static call with which the host runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static int frameCount { get; private set; }

        /// <summary>
        /// Each frame: due scene loads, Start before a behaviour's first Update, Update on enabled
        /// behaviours of active objects, the engine's components, coroutines, due destroys.
        /// </summary>
        public static void RunFrames(int count)
        {
            for (int frame = 0; frame < count; frame++)
            {
                frameCount++;
                Time.Advance();
                SceneManager.LoadDue();
                var behaviours = Live().OfType<MonoBehaviour>().ToList();
                foreach (var behaviour in behaviours.Where(Runs).Where(b => !b.started))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                // No FixedUpdate or LateUpdate is sent here, unlike Unity, which calls them as
                // well.
                foreach (var behaviour in behaviours.Where(b => b.started && Runs(b)))
                    behaviour.Send("Update");
                foreach (var component in Live().Where(c => !c.destroyed))
                    component.Tick();
                foreach (var coroutine in coroutines.ToList())
                    coroutine.Step();
                coroutines.RemoveAll(c => c.done);
                foreach (var due in destroys.Where(d => d.at <= Time.time + 1e-4f).ToList())
                {
                    destroys.Remove(due);
                    DestroyNow(due.target);
                }
            }
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds * 60f - 1e-3f));
        }

        /// <summary>Destroys every object and forgets all state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList())
                DestroyNow(go);
            destroys.Clear();
            coroutines.Clear();
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            Resources.Reset();
            Time.Reset();
        }

        private static IEnumerable<Component> Live()
        {
            return objects.ToList().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToList());
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutine.Step();
            if (!coroutine.done)
                coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>A Single load destroys every object that DontDestroyOnLoad did not keep.</summary>
        internal static void UnloadScenes()
        {
            foreach (var go in objects.ToList().Where(go => go.transform.parent == null && !go.kept))
                DestroyNow(go);
        }

        internal static void DestroyNow(Object target)
        {
            if (target is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                    DestroyNow(child.gameObject);
                // No OnDisable or OnDestroy is sent on destroy, unlike Unity.
                foreach (var component in go.components)
                    component.destroyed = true;
                go.transform.SetParent(null, false);
                objects.Remove(go);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
        }
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private Func<bool> ready = () => true;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Stops with its owner's object destroyed or inactive, as in Unity.</summary>
        internal void Step()
        {
            if (owner == null || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            if (!ready())
                return;
            done = !routine.MoveNext();
            if (!done)
                ready = Until(routine.Current);
        }

        private static Func<bool> Until(object instruction)
        {
            int frame = PlayerLoop.frameCount;
            switch (instruction)
            {
                case WaitForSeconds wait:
                    float time = Time.time + wait.seconds;
                    return () => Time.time >= time - 1e-4f;
                case WaitForSecondsRealtime wait:
                    float unscaled = Time.unscaledTime + wait.seconds;
                    return () => Time.unscaledTime >= unscaled - 1e-4f;
                case Coroutine coroutine:
                    return () => coroutine.done;
                default:
                    // Anything unmatched, including a nested IEnumerator or WaitUntil, only waits
                    // one frame. Unity runs a nested IEnumerator as a coroutine and waits on
                    // WaitUntil's predicate.
                    return () => PlayerLoop.frameCount > frame;
            }
        }
    }

    /// <summary>Waits in scaled time, so it stops while Time.timeScale is 0.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A frame lasts a fixed 1/60 s, scaled by timeScale; unscaled time always moves.</summary>
    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }

        internal static void Advance()
        {
            unscaledDeltaTime = 1f / 60f;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
        }
    }
}
