// Stands in for Unity's engine part Animator and its controller, clips and parameters (parameter values are kept; nothing moves; a trigger raises the events of the clip of its name).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];

        // The controller's parameters (in Unity they live in the controller asset).
        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public float frameRate = 60f;
        public bool legacy;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    // A call that a clip makes, at its time, to a function of the behaviours on the animated object.
    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        public float defaultFloat;
        public int defaultInt;
        public bool defaultBool;
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        public AnimatorUpdateMode updateMode;

        // The state last asked for by Play.
        public string currentState;

        public AnimatorControllerParameter[] parameters
        {
            get { return runtimeAnimatorController != null ? runtimeAnimatorController.parameters : new AnimatorControllerParameter[0]; }
        }

        public int parameterCount { get { return parameters.Length; } }

        T Get<T>(string name) { object v; return values.TryGetValue(name, out v) ? (T)v : default(T); }

        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { values[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetTrigger(string name) { values[name] = true; PlayClip(name); }
        public void ResetTrigger(string name) { values[name] = false; }

        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) { currentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void Rebind() { values.Clear(); }

        // A trigger plays the controller's clip of its name: the clip's events call their functions at their times.
        void PlayClip(string name)
        {
            if (runtimeAnimatorController == null) return;
            foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
                if (clip.name == name)
                    foreach (AnimationEvent e in clip.events)
                        foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                            if (PlayerLoop.FindMethod(b.GetType(), e.functionName, false) != null) b.Invoke(e.functionName, e.time);
        }
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }
}
