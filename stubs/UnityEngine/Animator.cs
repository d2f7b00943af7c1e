// Stand-in for the Unity engine's Animator: not Unity's code, a plain replacement. It holds the
// parameters scripts set and read; the controller's part (which state plays) is the host's, with
// Play(stateName). A state's clip is taken as 1 s long, so normalizedTime is seconds in the state.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float stateTime;
        public float speed = 1f;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetTrigger(string name) => parameters[name] = true;

        /// <summary>Enters a state (the controller's part, called by the host or a script).</summary>
        public void Play(string stateName) { state = stateName; stateTime = 0; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo { state = state, normalizedTime = stateTime };
        internal void Advance(float dt) => stateTime += dt * speed;

        internal override Component CloneFor(GameObject go)
        {
            var a = (Animator)base.CloneFor(go);
            a.parameters = new Dictionary<string, object>(parameters);
            return a;
        }
    }
}
