// Stands in for Unity's engine part that drives the game (stand-in only): the frame loop and the life cycle of every object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class InvokeCall
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double due;
            internal float repeatRate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<InvokeCall> invokes = new List<InvokeCall>();
        internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static double fixedClock;
        internal static bool inFrame;

        // One frame: mouse events, Starts, FixedUpdate, Update, Invokes, coroutines, LateUpdate, OnGUI, end of frame, destroys, scene load; then time moves on.
        public static void Frame()
        {
            inFrame = true;
            Input.SendMouseEvents();
            behaviours.RemoveAll(b => b.m_Destroyed);
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour b in current)
            {
                if (b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                IEnumerator routine = Call(b, "Start") as IEnumerator;
                if (routine != null && b.isActiveAndEnabled) StartCoroutine(b, routine, null);
            }
            while (fixedClock + Time.fixedDeltaTime <= Time.scaledClock + Time.deltaTime + 1e-6)
            {
                fixedClock += Time.fixedDeltaTime;
                CallAll(current, "FixedUpdate");
            }
            CallAll(current, "Update");
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (call.due > Time.scaledClock + 1e-6 || !invokes.Contains(call)) continue;
                if (call.owner.m_Destroyed) { invokes.Remove(call); continue; }
                if (call.repeatRate > 0f) call.due += call.repeatRate; else invokes.Remove(call);
                if (FindMethod(call.owner.GetType(), call.methodName, false) == null) Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.methodName + " couldn't be called.");
                else Call(call.owner, call.methodName);
            }
            StepCoroutines(false);
            CallAll(current, "LateUpdate");
            GUI.BeginFrame();
            CallAll(current, "OnGUI");
            GUI.EndFrame();
            StepCoroutines(true);
            foreach (KeyValuePair<Object, double> entry in destroyQueue.ToArray())
            {
                if (entry.Value > Time.scaledClock + 1e-6) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
            SceneManager.EndOfFrame();
            Input.EndFrame();
            Time.Advance();
            inFrame = false;
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        // Ends every object and clears scenes, timers, time, input and loop state, so a run or a test starts clean.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if ((object)go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            fixedClock = 0;
            inFrame = false;
            Time.Reset();
            Input.Reset();
            Screen.SetResolution(720, 1280, true);
            // Puts Random back to seed 0, so every reset gives the same numbers; Unity starts from
            // a different seed at each launch.
            Random.InitState(0);
            SceneManager.Reset();
            Application.quitRequested = false;
            PlayerPrefs.Reload();
            Social.Restart();
        }

        // A prefab as the editor keeps it: never in a scene, never woken, kept across scene loads; Instantiate makes live copies.
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            foreach (Type type in components) go.AddComponent(type);
            return go;
        }

        static void CallAll(MonoBehaviour[] list, string method)
        {
            foreach (MonoBehaviour b in list)
                if (b.started && b.isActiveAndEnabled) Call(b, method);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && (c.owner.m_Destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (!c.done && c.Ready(endOfFrame)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name + withArgument);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == (withArgument ? 1 : 0)) { found = m; break; }
            methodCache[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), method, args.Length > 0);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, args.Length > 0 ? args : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool SendMessage(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b == null || b.m_Destroyed) continue;
                MethodInfo m = FindMethod(b.GetType(), methodName, true);
                if (m != null) { received = true; Call(b, methodName, value); continue; }
                m = FindMethod(b.GetType(), methodName, false);
                if (m != null) { received = true; Call(b, methodName); }
            }
            return received;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            behaviours.Add(b);
            Call(b, "Awake");
            if (b.enabled && !b.enableCalled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b.awoken || b.m_Destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.enableCalled) { b.enableCalled = true; Call(b, "OnEnable"); }
            else if (!b.enabled && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
        }

        // go has just become active (or inactive) in the hierarchy: wakes and enables it and its active children, or disables them all.
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (!active)
            {
                DisableTree(go);
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b == null || b.m_Destroyed || !go.activeInHierarchy) continue;
                if (!b.awoken) Wake(b);
                else if (b.enabled && !b.enableCalled) { b.enableCalled = true; Call(b, "OnEnable"); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) ActiveChanged(child.gameObject, true);
        }

        // OnDisable for every enabled script of go and its children; their coroutines stop, as on deactivation.
        static void DisableTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b == null) continue;
                if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
                foreach (Coroutine co in coroutines) if ((object)co.owner == b) co.done = true;
            }
            foreach (Transform child in go.transform.children.ToArray()) DisableTree(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if ((object)go != null)
            {
                DisableTree(go);
                DestroyTree(go);
                Transform parent = go.transform.m_Parent;
                if ((object)parent != null) parent.children.Remove(go.transform);
            }
            else if ((object)component != null)
            {
                MonoBehaviour b = component as MonoBehaviour;
                if ((object)b != null && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
                if ((object)b != null && b.awoken) Call(b, "OnDestroy");
                if ((object)b != null) b.StopAllCoroutines();
                component.m_Destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null && b.awoken && !b.m_Destroyed) Call(b, "OnDestroy");
                c.m_Destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.m_Destroyed = true;
            objects.Remove(go);
        }
    }
}
