// Stand-in for PoolManager: SpawnPool reuses despawned instances of its prefabs; PoolManager.Pools finds pools by name.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	/// <summary>Pools by poolName; a SpawnPool adds itself in Awake.</summary>
	public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

	static PoolManager()
	{
		Engine.Resetting += Pools.Clear;
	}
}

public class SpawnPool : MonoBehaviour
{
	public string poolName = "Pool";

	/// <summary>The prefabs this pool spawns (serialized); prefabs maps their names to them.</summary>
	public List<Transform> prefabList = new List<Transform>();

	public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

	readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
	readonly List<Transform> despawned = new List<Transform>();

	void Awake()
	{
		foreach (Transform prefab in prefabList)
			if (prefab != null) prefabs[prefab.name] = prefab;
		PoolManager.Pools[poolName] = this;
	}

	void OnDestroy()
	{
		SpawnPool registered;
		if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this)
			PoolManager.Pools.Remove(poolName);
	}

	/// <summary>Reactivates a despawned instance of the prefab, or makes a new one under the pool.</summary>
	public Transform Spawn(Transform prefab)
	{
		if (prefab == null) return null;
		if (!prefabs.ContainsKey(prefab.name)) prefabs[prefab.name] = prefab;
		despawned.RemoveAll(t => t == null);
		Transform inst = despawned.Find(t => prefabOf[t] == prefab);
		if (inst != null)
		{
			despawned.Remove(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}
		inst = (Transform)Instantiate(prefab);
		inst.name = prefab.name;
		inst.parent = transform;
		prefabOf[inst] = prefab;
		return inst;
	}

	/// <summary>Deactivates an instance this pool spawned and keeps it for reuse.</summary>
	public void Despawn(Transform instance)
	{
		if (instance == null || !prefabOf.ContainsKey(instance) || despawned.Contains(instance)) return;
		instance.gameObject.SetActive(false);
		despawned.Add(instance);
	}
}
