/*
 * Scales a lens flare's brightness and colour by how directly this object faces the main camera,
 * between an inner angle angle_cone and an outer angle lightSpot. The flare is turned off at zero
 * brightness. The component runs in edit mode too, and its gizmos draw both angles beside the
 * forward direction.
 */
using UnityEngine;


[ExecuteInEditMode]
public class flaresManager : MonoBehaviour {

    protected LensFlare flare;
    public float maxBrightness;
    /// <summary>
    /// Last brightness computed by Update; a value from setActBrightness is overwritten on the next
    /// Update while a flare is present.
    /// </summary>
    private float actualBrightness;
    public Color mColor = Color.white;
    public float angle_cone;

    public float lightSpot;
    /// <summary>
    /// When set, the angle gizmos are drawn even while the object is not selected.
    /// </summary>
    public bool persistentHandlesDraw = false;

    protected Vector3 cam_dir;

    void Start () {
        flare = GetComponent<LensFlare>();
        // Without a LensFlare, Update returns before touching anything.
        if(flare == null) {
            return;
        }
    }

    public float getActBrightness() {
        return actualBrightness;
    }

    public void setActBrightness(float f) {
        actualBrightness = f;
    }

    void OnDrawGizmos() {
        if(persistentHandlesDraw) {
            OnDrawGizmosSelected();
        }
    }
    void OnDrawGizmosSelected() {
        // angle_cone is kept within [0, lightSpot] and lightSpot within [angle_cone, π/2].
        if(angle_cone < 0) {
            angle_cone = 0;
        }
        else if(angle_cone > lightSpot) {
            angle_cone = lightSpot;
        }
        if(lightSpot < angle_cone) {
            lightSpot = angle_cone;
        }
        else if(lightSpot > Mathf.PI / 2) {
            lightSpot = Mathf.PI / 2;
        }

        Gizmos.color = Color.blue;
        Gizmos.DrawLine(this.transform.position, this.transform.position + this.transform.forward);

        Gizmos.color = Color.cyan;
        // Each line has a forward part of sin(angle) and a sideways part of cos(angle), so π/2
        // points along forward and 0 along right.
        Gizmos.DrawLine(this.transform.position, this.transform.position + this.transform.forward * Mathf.Sin(angle_cone) + this.transform.right * Mathf.Cos(angle_cone));
        Gizmos.DrawLine(this.transform.position, this.transform.position + this.transform.forward * Mathf.Sin(angle_cone) - this.transform.right * Mathf.Cos(angle_cone));

        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(this.transform.position, this.transform.position + this.transform.forward * Mathf.Sin(lightSpot) + this.transform.right * Mathf.Cos(lightSpot));
        Gizmos.DrawLine(this.transform.position, this.transform.position + this.transform.forward * Mathf.Sin(lightSpot) - this.transform.right * Mathf.Cos(lightSpot));
    }

    void Update() {
        // Update clamps angle_cone only to [0, π/2]; only the gizmo code limits lightSpot.
        if(angle_cone < 0) {
            angle_cone = 0;
        }
        else if(angle_cone > Mathf.PI / 2) {
            angle_cone = Mathf.PI / 2;
        }
        if(flare == null) {
            return;
        }
        Vector3 dir = this.transform.forward;
        Camera cam = Camera.main;
        if(cam == null) {
            // With no main camera the flare goes black at zero brightness, and an error is logged
            // each frame.
            flare.color = new Color(0, 0, 0);
            flare.brightness = 0;
            Debug.LogError("camera is null");
            return;
        }
        cam_dir = Vector3.Normalize(cam.transform.position - this.transform.position);
        dir = Vector3.Normalize(dir);

        float angdot = Vector3.Dot(cam_dir, dir);

        float brPerc = angdot - angle_cone/(Mathf.PI/2);
        if(brPerc < 0) {
            brPerc = 0;
        }

        // The dot product is clamped between the two angles scaled by π/2, shifted so the inner
        // limit gives zero, and multiplied by the gap between them. With angle_cone π/4 and
        // lightSpot π/2, the limits are 0.5 and 1 and the gap is 0.5. Facing the camera (dot 1)
        // gives 0.25, which times maxBrightness 2 gives 0.5; a dot of 0.3 gives 0.
        angdot = Mathf.Clamp(angdot, angle_cone / (Mathf.PI / 2), lightSpot / (Mathf.PI / 2));
        float mod = Mathf.Abs(lightSpot / (Mathf.PI / 2) - angle_cone / (Mathf.PI / 2));
       
        angdot = (angdot - (angle_cone / (Mathf.PI / 2))) * mod;
        brPerc = angdot;
        float bright = brPerc * maxBrightness;
        actualBrightness = bright;
        // The flare is toggled only when brightness crosses zero, so the enabled flag is not
        // rewritten every frame.
        if(actualBrightness <= 0.0f && flare.enabled) {
            flare.enabled = false;
        }
        else if(actualBrightness > 0.0f && !flare.enabled) {
            flare.enabled = true;
        }
        // A grey of the computed brightness tints mColor.
        flare.color = new Color(bright, bright, bright) * mColor;
        flare.brightness = bright;
    }
}
