/*
 * Tints a full-screen widget after a hit, blending colorStart into colorEnd over a duration chosen
 * by hit intensity. Static Begin reaches the most recently awakened instance, starts its timer and
 * enables it; Update then sets the color every frame and disables itself once the timer is done.
 */
using Lornedor.Timers;
using UnityEngine;

namespace D2 {
    [AddComponentMenu("D2/Damage/Overlay")]
    public class DamageOverlay : MonoBehaviour {
        static DamageOverlay _Instance;
        public UIWidget widget;
        public Vector2 timeRange = new Vector2(2.0f, 4.0f);
        Timer timer = new Timer();
        public Lornedor.Interpolation interpolation = new Lornedor.Interpolation();
        public Color colorStart = Color.red;
        public Color colorEnd = Color.red;

        void Awake() {
            _Instance = this;
            // Stays idle until Begin is called.
            enabled = false;
            if(widget == null) {
                widget = GetComponentInChildren<UIWidget>();
            }
        }
        void Update() {
            widget.color = Color.Lerp(colorStart, colorEnd, interpolation.Evaluate01(timer.delta));
            if(!timer.done) {
                return;
            }
            timer.Reset();
            enabled = false;
        }
        void OnDestroy() {
            _Instance = null;
        }
        public static void Begin(float intensity) {
            if(_Instance == null) {
                return;
            }
            if(_Instance.widget == null) {
                return;
            }
            // Intensity 0.5 with the default 2 to 4 range gives 3; Mathf.Lerp clamps intensity to
            // 0..1.
            _Instance.timer.Begin(Mathf.Lerp(_Instance.timeRange.x, _Instance.timeRange.y, intensity));
            _Instance.enabled = true;
        }
    }
}
