/*
 * Moves a pooled traffic car along a spline, sets its lamp objects to suit the weather, and sends
 * it back to the pool when it leaves range. MenuTrafficGenerator sets m_speed, then calls
 * setupVisuals, init and reposition. reposition builds a forward or reverse iterator and places
 * the car at once. Each FixedUpdate advances the iterator by m_speed times the step time and
 * copies position and tangent heading to the transform. The car goes back through DespawnEnd when
 * the spline ends or it drifts out of a window around the player's carDistance.
 */
using UnityEngine;

public class FakeMobCar : MonoBehaviour {

    public BezierSplineComponent m_spline;
    /// <summary>
    /// Null until reposition runs; Iterate does nothing while it is null.
    /// </summary>
    private BaseSpline.SplineIterator m_iter;

    /// <summary>
    /// Accumulated travel, m_speed times step time per FixedUpdate; init resets it to zero.
    /// </summary>
    public float distance;

    public float startedOffset;
    public float storedOffset;
    public Vector3 storedPosition;
    public Quaternion storedRotation;
    public TrafficTrack myTrack;
    public mobCarVisuals visuals;
    [HideInInspector]
    public bool isreversed;
    public bool isVisible;
    [HideInInspector]
    public bool isFake;
    /// <summary>
    /// Taken from MenuTrafficGenerator.instance in Start; every despawn path in this class goes
    /// through it.
    /// </summary>
    MenuTrafficGenerator fakegenetator;
    public float m_speed = 20.0f;

    public bool isAlive = true;

    private float time;
    /// <summary>
    /// Copy of the iterator offset, refreshed at the end of each FixedUpdate.
    /// </summary>
    public float currentOffset;
    public void setupVisuals(GamePlayManager.EnvironmentSitation env, bool reversed) {
        // Everything is switched on first, so the branches below only turn objects off, whatever
        // the last use of this pooled car left behind.
        ResetVisuals();
        // In SUN and SUN_RAIN all lamps and the beam are off; reflectionLOD stays on only for
        // SUN_RAIN.
        if(env == GamePlayManager.EnvironmentSitation.SUN || env == GamePlayManager.EnvironmentSitation.SUN_RAIN) {
            
            for(int i = 0; i < visuals.backFlares.Length; i++) {
                visuals.backFlares[i].SetActive(false);
            }
            for(int i = 0; i < visuals.backFlaresReflections.Length; i++) {
                visuals.backFlaresReflections[i].SetActive(false);
            }
            for(int i = 0; i < visuals.frontFlares.Length; i++) {
                visuals.frontFlares[i].SetActive(false);
            }
            for(int i = 0; i < visuals.frontFlaresReflections.Length; i++) {
                visuals.frontFlaresReflections[i].SetActive(false);
            }
            visuals.lightBeam.SetActive(false);
            if(env == GamePlayManager.EnvironmentSitation.SUN) {
                visuals.reflectionLOD.SetActive(false);
            }
            else {
                visuals.reflectionLOD.SetActive(true);
            }
        }
        else {
            // In any other environment the beam stays lit and the reflection is hidden; reversed
            // cars lose their back lamps and forward cars their front lamps, so one end stays lit.
            visuals.reflectionLOD.SetActive(false);
            if(reversed) {
                for(int i = 0; i < visuals.backFlares.Length; i++) {
                    visuals.backFlares[i].SetActive(false);
                }
                for(int i = 0; i < visuals.backFlaresReflections.Length; i++) {
                    visuals.backFlaresReflections[i].SetActive(false);
                }
            }
            else {
                for(int i = 0; i < visuals.frontFlares.Length; i++) {
                    visuals.frontFlares[i].SetActive(false);
                }
                for(int i = 0; i < visuals.frontFlaresReflections.Length; i++) {
                    visuals.frontFlaresReflections[i].SetActive(false);
                }
            }
        }
    }
    public void ResetVisuals() {
        for(int i = 0; i < visuals.backFlares.Length; i++) {
            visuals.backFlares[i].SetActive(true);
        }
        for(int i = 0; i < visuals.backFlaresReflections.Length; i++) {
            visuals.backFlaresReflections[i].SetActive(true);
        }
        for(int i = 0; i < visuals.frontFlares.Length; i++) {
            visuals.frontFlares[i].SetActive(true);
        }
        for(int i = 0; i < visuals.frontFlaresReflections.Length; i++) {
            visuals.frontFlaresReflections[i].SetActive(true);
        }
        visuals.lightBeam.SetActive(true);
        visuals.reflectionLOD.SetActive(true);
    }
    /// <summary>
    /// Turns off every lamp and the beam, but leaves reflectionLOD as it is.
    /// </summary>
    public void disableLight() {
        for(int i = 0; i < visuals.backFlares.Length; i++) {
            visuals.backFlares[i].SetActive(false);
        }
        for(int i = 0; i < visuals.frontFlares.Length; i++) {
            visuals.frontFlares[i].SetActive(false);
        }
        for(int i = 0; i < visuals.backFlaresReflections.Length; i++) {
            visuals.backFlaresReflections[i].SetActive(false);
        }
        for(int i = 0; i < visuals.frontFlaresReflections.Length; i++) {
            visuals.frontFlaresReflections[i].SetActive(false);
        }
        visuals.lightBeam.SetActive(false);
    }
    // Use this for initialization
    void Awake() {
        init();
    }
    void Start() {
        fakegenetator = MenuTrafficGenerator.instance;
    }
    [ContextMenu("reinit")]
    public void init() {       
        // Re-enables the component so FixedUpdate runs again for a car reused from the pool.
        this.enabled = true;
        isAlive = true;
        distance = 0.0f;
    }
    public void reposition(BezierSplineComponent spline, float offset, bool reversed = false) {
        this.startedOffset = offset;
        this.time = 0;
        if (reversed) {
            // Reversed tracks use the reverse iterator, so m_speed stays positive in both
            // directions.
            m_iter = spline.Spline.GetReverseIterator();
        }
        else {
            m_iter = spline.Spline.GetIterator();
        }
        this.isreversed = reversed;
        m_iter.SetTransform(spline.transform);
        // Iterate runs right away, so the transform sits on the spline before the next physics
        // step; this also advances the car by one step.
        m_iter.SetOffset(offset);
        Iterate();
       
    }


    public float getOffset() {
        return m_iter.GetOffset();
    }
    void FixedUpdate() {
        // Runs before moving, so a car with isAlive false that is off screen is despawned first.
        checkInvisible();
        Iterate();
        if(PlayerControl.instance != null) {
            float plroffset = PlayerControl.instance.carDistance;
            // Keeps the car between 150 behind and 250 ahead of the player's offset; with
            // carDistance 1000 it lives while its offset is between 850 and 1250.
            if(getOffset() < plroffset - 150.0f || getOffset() > plroffset + 250.0f) {
                endReaches();
            }
        }
        // Inside FixedUpdate, Time.deltaTime returns the fixed step.
        distance += m_speed * Time.deltaTime;
        currentOffset = getOffset();
    }

    void Iterate() {
        // Despawned pool objects are inactive, so a call that reaches here after despawn leaves
        // the transform alone.
        if (!this.gameObject.activeSelf) {
            return;
        }
        if(m_iter != null) {
            time += Time.deltaTime;

            // Iterate returns true once the step runs past the end of the spline; the car is then
            // despawned without being moved.
            bool last = m_iter.Iterate(m_speed * Time.deltaTime);

            if(last) {
                endReaches();
                return;
            }

            transform.position = m_iter.GetPosition();
            // Heading follows the spline tangent, with world up as the roll reference.
            transform.rotation = Quaternion.LookRotation(m_iter.GetTangent(), Vector3.up);
        }
    }
    void endReaches() {
        fakegenetator.DespawnEnd(this);
    }
    private void checkInvisible() {
        // Only cars with isAlive false are tested; init sets it to true, so the check stays off
        // until other code clears it.
        if (isAlive) {
            return;
        }
        isVisible = IsVisibleFrom(renderer,Camera.main);
        if(!isVisible) {
            endReaches();
        }
    }
    public bool IsVisibleFrom(Renderer renderer, Camera camera) {
        // True when the renderer's world bounds box touches the camera frustum; this tests bounds
        // only, not whether other objects hide the mesh.
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }

}
