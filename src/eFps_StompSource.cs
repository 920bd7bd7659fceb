/*
 * Sends a one-off stomp strength to the scene's eFPS_Controller each time this component is
 * enabled, fading with the player's distance. It turns itself off again on the next Update, so it
 * can be re-enabled to stomp again.
 */
using UnityEngine;

[AddComponentMenu("Scripts/eFps_StompSource")]
public class eFps_StompSource : Lornedor.eMonobehaviour
{
    eFPS_Controller controller;

    public Vector2 distanceRange = new Vector2(4.0f, 30.0f);
    public float force = 1.0f;

    Vector2 range = Vector2.one;

    void Awake()
    {
        eMonobehaviour_Awake();

        controller = FindObjectOfType(typeof(eFPS_Controller)) as eFPS_Controller;


        // Works in squared distances: for the default (4, 30) this stores x = 16 and y = 900 - 16
        // = 884.
        range = Vector2.Scale(distanceRange, distanceRange);
        range.y -= range.x;
    }

    void Start()
    {
    }

    void Update()
    {
        enabled = false;
    }

    void OnEnable()
    {
        if (controller == null) {
            return;
        }

        Transform t = controller.Transform;

        float sqrDistance = (t.position - Transform.position).sqrMagnitude;
        // With the defaults, at distance 10: sqrDistance = 100 and sqrBeyondNear = 84, so strength
        // is 1 - 84/884, about 0.905, times force. At 4 or closer the stomp gets full force; at 30
        // or farther it gets zero.
        float sqrBeyondNear = Mathf.Clamp(sqrDistance - range.x, 0.0f, range.y);
        float strength = Mathf.Clamp01(1.0f - (sqrBeyondNear / range.y));
        strength *= force;

        controller.DoStomp(strength);
    }
}
