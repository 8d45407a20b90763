/*
 * Spawns menu traffic from the Traffic pool onto spline tracks supplied by RoadTileLoader. Start
 * pairs each spline with its speed and splits the tracks into forward and reversed lists. Update
 * then spawns a forward car every three seconds and a reversed car every four, placing each
 * through PlaceMobOnTrack, which configures and repositions the FakeMobCar. Cars call DespawnEnd,
 * which removes them from carList and returns them to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuTrafficGenerator : MonoBehaviour {

    public static MenuTrafficGenerator instance;

    public bool isActive = true;
    public SpawnPool pool;
    public List<FakeMobCar> carList;
    /// <summary>
    /// Last car placed on a reversed track; lastMobCar plays the same role for forward tracks.
    /// </summary>
    public FakeMobCar lastFrontMobCar;
    public FakeMobCar lastMobCar;

    public float backDistance = 200.0f;
    public float fwdDistance = 50.0f;

    List<BezierSplineComponent> splineTracks;
    public List<TrafficTrack> trafficTracks;
    List<TrafficTrack> fwd_trafficTracks;
    List<TrafficTrack> rev_trafficTracks;

    FakeMobCar lastSpawnedCar;
    RoadTileLoader tileLoader;
    PlayerControl car;

    float fwdtimer;
    float bktimer;

    void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            // A second generator removes its own component and keeps the first instance.
            Destroy(this);
            return;
        }
    }
    // Use this for initialization
    void Start () {
        tileLoader = RoadTileLoader.instance;
        splineTracks = tileLoader.splineTracks;
        trafficTracks = new List<TrafficTrack>();
        fwd_trafficTracks = new List<TrafficTrack>();
        rev_trafficTracks = new List<TrafficTrack>();
        for(int i = 0; i < splineTracks.Count; i++) {
            BezierSplineComponent track = splineTracks[i];
            // Splines and tracksSpeed are paired by index, so tracksSpeed needs at least as many
            // entries as splineTracks.
            trafficTracks.Add(new TrafficTrack(track, tileLoader.tracksSpeed[i]));
        }
        foreach(var track in trafficTracks) {
            if (track.isReversed) {
                rev_trafficTracks.Add(track);
            }
            else {
                fwd_trafficTracks.Add(track);
            }
        }
        pool = PoolManager.Pools["Traffic"];
        carList = new List<FakeMobCar>();
	}
    [ContextMenu("Spawn Fwd")]
    public void spawnMobForward() {
        if (fwd_trafficTracks.Count < 1) {
            return;
        }
        int random = GameSystem.RandomRange(0, fwd_trafficTracks.Count);
        // Forward-track cars start at offset backDistance on their spline.
        SpawnMob(backDistance, fwd_trafficTracks[random]);
    }
    [ContextMenu("Spawn Back")]
    public void spawnMobBackward() {
        if (rev_trafficTracks.Count < 1) {
            return;
        }
        // The keyed draw limits how often the same reversed track is picked again; these cars
        // start at offset fwdDistance.
        int random = GameSystem.RandomRange(0, rev_trafficTracks.Count, "backMobs", 1);
        SpawnMob(fwdDistance, rev_trafficTracks[random]);
    }
    // Update is called once per frame
    void Update () {
        if (!isActive) {
            return;
        }
        fwdtimer += Time.deltaTime;
        bktimer += Time.deltaTime;

        // Until a forward car has been placed, a spawn is tried every frame; after that the timer
        // sets the pace.
        if (lastMobCar == null) {
            spawnMobForward();
        }
        else if(fwdtimer > 3.0f) {
            spawnMobForward();
            fwdtimer = 0;
        }       
        if (lastFrontMobCar == null) {
            spawnMobBackward();
        }
        else if(bktimer > 4.0f) {
            spawnMobBackward();
            bktimer = 0;
        }        
	}

    private void SpawnMob(float offset, TrafficTrack track) {
        List<string> list = new List<string>();
        // Prefab names are copied into a list so one can be picked by index.
        foreach(var key in pool.prefabs.Keys) {
            list.Add(key);
        }
        int random = GameSystem.RandomRange(0, list.Count);
        Transform mobCarTransform = pool.Spawn(pool.prefabs[list[random]]);
        // A null spawn places nothing and leaves carList unchanged.
        if (mobCarTransform == null) {
            return;
        }
        FakeMobCar mobCar = mobCarTransform.gameObject.GetComponent<FakeMobCar>();
        carList.Add(mobCar);
        PlaceMobOnTrack(track, mobCar, offset);
        
       
    }
    private void PlaceMobOnTrack(TrafficTrack track, FakeMobCar mob, float offset) {
        if (track.isReversed) {
            lastFrontMobCar = mob;
        }
        else {
            lastMobCar = mob;
        }
        // The sign of the track speed is dropped; direction comes from the iterator chosen in
        // reposition.
        mob.m_speed = Mathf.Abs(track.trackSpeed);
        mob.setupVisuals(GamePlayManager.instance.environment, track.isReversed);
        mob.myTrack = track;
        mob.init();
        mob.isFake = true;
        // Repositioning comes last, after speed and visuals are set, because it moves the car at
        // once using m_speed.
        mob.reposition(track.spline, offset, track.isReversed);
    }
    public void DespawnEnd(FakeMobCar mob) {
        carList.Remove(mob);
        pool.Despawn(mob.transform);
    }
}
