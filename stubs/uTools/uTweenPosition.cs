// Small working replacement for uTools' uTweenPosition: moves localPosition from `from` to `to` over
// `duration` seconds of game time, when enabled and again after Reset().
using UnityEngine;

namespace uTools
{
    public class uTweenPosition : MonoBehaviour
    {
        public Vector3 from;
        public Vector3 to;
        public float duration = 1f;
        float elapsed;

        void OnEnable() { Reset(); }

        public void Reset() { elapsed = 0; }

        void Update()
        {
            if (elapsed > duration) return;
            elapsed += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
        }
    }
}
