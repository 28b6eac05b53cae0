// Stands in for the Unity engine: Animator (controller, speed, parameters, layer weights) and
// RuntimeAnimatorController. No state machine runs: a blank controller has only its base layer.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        /// <summary>No state machine runs, so no state carries a tag.</summary>
        public bool IsTag(string tag) { return false; }
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        private readonly Dictionary<int, float> m_Weights = new Dictionary<int, float>();
        private RuntimeAnimatorController m_Controller;

        /// <summary>Setting a controller starts it anew: parameters back to their defaults, weights too.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; m_Params.Clear(); m_Weights.Clear(); }
        }

        public float speed { get; set; } = 1f;
        public int layerCount { get { return m_Controller == null ? 0 : 1; } }

        public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public void SetTrigger(string name) { m_Params[name] = true; }
        public float GetLayerWeight(int layer) { return m_Weights.TryGetValue(layer, out float w) ? w : layer == 0 ? 1f : 0f; }
        public void SetLayerWeight(int layer, float weight) { m_Weights[layer] = weight; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
    }
}
