/*
 * Drives one floating damage label through write-only properties for its text, world position,
 * fade progress and uniform scale. Awake caches the transform and the label's starting alpha, so
 * every fade runs from that alpha to zero.
 */
using UnityEngine;

namespace D2 {
    [AddComponentMenu("D2/Damage/Particle")]
    public class DamageParticle : MonoBehaviour {
        public UILabel  label;
        float           alphaStart;
        Transform       cTransform;
        void Awake() {
            cTransform = transform;
            if(label == null) {
                label = GetComponentInChildren<UILabel>();
            }
            if(label == null) {
                return;
            }
            alphaStart = label.color.a;
        }
        public string text {
            set {
                if(label == null) {
                    return;
                }
                label.text = value;
            }
        }
        public Vector3 position {
            set {
                // Needs Awake to have run first, since cTransform is set there.
                cTransform.position = value;
            }
        }
        public float delta {
            set {
                if(label == null) {
                    return;
                }
                Color c = label.color;
                // A delta of 0 keeps the starting alpha, 1 hides the label, and 0.5 gives half the
                // starting alpha.
                c.a = Mathf.Lerp(alphaStart, 0.0f, value);
                label.color = c;
            }
        }
        public float scale {
            set {
                cTransform.localScale = Vector3.one * value;
            }
        }
    }
}
