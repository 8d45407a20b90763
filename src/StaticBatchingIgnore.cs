using UnityEngine;

/// <summary>
/// A marker component: StaticBatchingItem leaves meshes on this object and its descendants
/// unbatched.
/// </summary>
public class StaticBatchingIgnore : UnityEngine.MonoBehaviour {

}
