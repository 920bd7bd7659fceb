/*
 * Component whose Awake only calls eMonobehaviour_Awake; Start and Update do nothing.
 */
using UnityEngine;
using Lornedor;

namespace D2.FPS {

    [AddComponentMenu("Lornedor/FPS/Controller")]
    public class FpsController : eMonobehaviour {

        void Awake() {
            eMonobehaviour_Awake();
        }

        void Start() {}

        void Update() {}
    }
}
