/*
 * Merges single-material meshes under a root into larger combined meshes, grouped by material and,
 * optionally, by a grid cell taken from each renderer's world bounds center.
 * StaticBatchingItem.Batch collects meshes into one BatchItem per material, each holding one
 * CombineItem per grid cell. A CombineItem starts a new group whenever the running vertex total
 * would reach 65535. Each level's Batch then builds the meshes. In play mode, new child objects
 * render them and the source components are destroyed; outside play mode only the meshes are
 * produced. Objects under a StaticBatchingIgnore are skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class StaticBatching
{
	/// <summary>
	/// Results are stored under objectsRoot itself.
	/// </summary>
	public static void Batch(GameObject objectsRoot) 
	{
		Batch (objectsRoot, objectsRoot.transform);
	}

	public static void Batch(GameObject objectsRoot, Transform storageObjectsRoot)
	{
		// With minVertexCount 0, any mesh with at least one vertex qualifies. With withGrid false,
		// all meshes of one material share a single group.
		var item = new StaticBatchingItem { minVertexCount = 0, withGrid = false };
		item.Batch(objectsRoot, storageObjectsRoot);
	}
		
	public static void BatchAndSave(GameObject root)
	{
	}
}


[Serializable]
public class StaticBatchingItem
{
	public GameObject root;
	public Transform storeRoot;

	public bool showGizmos;
	public Vector3 offset;

	public int minVertexCount = 180;
	public bool withGrid = true;
	
	public int sizeX = 200, sizeY = 200;
	public int stepX = 40, stepY = 40;
	public int height = 100;
	
	/// <summary>
	/// Per-material groups. This is set to null at the end of Batch, so an instance can run Batch
	/// only once.
	/// </summary>
	private Dictionary<Material, BatchItem> batchItems = new Dictionary<Material, BatchItem>();
	
	public void Batch(GameObject batchObjectsRoot, Transform storeRoot)
	{
		root = batchObjectsRoot;
		Batch(storeRoot);
	}
	
	public void Batch(Transform storeRoot)
	{
		this.storeRoot = storeRoot;
		Batch();
	}
	
	public List<Mesh> Batch()
	{
		var meshRenderers = root.GetComponentsInChildren<MeshRenderer>(true);
		foreach (var meshRenderer in meshRenderers)
		{
			if (meshRenderer.sharedMaterials.Length == 1)
			{
				var material = meshRenderer.sharedMaterial;
				var center = meshRenderer.bounds.center;
				// With steps of 40, a center at x = 57, z = -21 rounds to 1 and -1 cells, giving
				// the key (40, -40).
				var key = !withGrid ? Vector2.zero : new Vector2(Mathf.RoundToInt(center.x / stepX) * stepX, Mathf.RoundToInt(center.z / stepY) * stepY);

				var meshFilter = meshRenderer.GetComponent<MeshFilter>();
				if (meshFilter != null)
				{
					// Skips meshes with a StaticBatchingIgnore on themselves or on any ancestor.
					var ignore = FindInParents<StaticBatchingIgnore>(meshFilter.gameObject);
					if (ignore != null) continue;

					// The comparison is strict, so meshes with minVertexCount vertices or fewer
					// are left untouched.
					if (meshFilter.sharedMesh.vertexCount > minVertexCount)
					{
						if (batchItems.ContainsKey(material))
							batchItems[material].Add(key, meshRenderer.transform, meshFilter.sharedMesh);
						else
							batchItems.Add(material, new BatchItem(material.name, storeRoot, key, meshRenderer.transform, meshFilter.sharedMesh));

						// Destroy removes the components at the end of the frame. Outside play
						// mode the originals are kept.
						if (Application.isPlaying)
						{
							GameObject.Destroy(meshRenderer);
							GameObject.Destroy(meshFilter);
						}
					}
				}
			}
		}
		//Create GameObjects
		var result = new List<Mesh>();
		foreach (var pair in batchItems)
		{
			result.AddRange(pair.Value.Batch(pair.Key));
		}
		
		batchItems.Clear();
		batchItems = null;
		
		return result;
	}
	
	/// <summary>
	/// Checks the object first, then walks up its parents, and returns the nearest match or null.
	/// </summary>
	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		object comp = go.GetComponent<T>();
		
		if (comp == null)
		{
			var t = go.transform.parent;
			while (t != null && comp == null)
			{
				comp = t.gameObject.GetComponent<T>();
				t = t.parent;
			}
		}
		return (T)comp;
	}
	

	
	/// <summary>
	/// One material's meshes, grouped by grid-cell key. In play mode, root parents all of the
	/// material's combined objects.
	/// </summary>
	public class BatchItem
	{
		private Transform baseRoot;
		public GameObject root;
		public Dictionary<string, CombineItem> items = new Dictionary<string, CombineItem>();
		
		public BatchItem (string key, Transform baseRoot, Vector2 coords, Transform meshRoot, Mesh mesh)
		{
			this.baseRoot = baseRoot;
			
			// Outside play mode root stays null, so CombineItem.Batch receives a null parent and
			// creates no objects.
			if (Application.isPlaying)
			{
				root = new GameObject("StaticBatchingBy_" + key);
				root.transform.parent = baseRoot;
				root.transform.localRotation = Quaternion.identity;
				root.transform.localPosition = Vector3.zero;
				root.transform.localScale = Vector3.one;
			}
			
			items = new Dictionary<string, CombineItem>();
			Add(coords, meshRoot, mesh);
		}
		
		public void Add(Vector2 coords, Transform meshRoot, Mesh mesh)
		{
			var keyX = (int)coords.x;
			var keyY = (int)coords.y; 
			// For example, coords (40, -40) give the key "x40_y-40".
			var key = "x" + keyX.ToString() + "_" + "y" + keyY.ToString();
			
			if (items.ContainsKey(key)) items[key].Add(meshRoot, mesh);
			else items.Add(key, new CombineItem(meshRoot, mesh));
		}

		public List<Mesh> Batch(Material key)
		{
			var combined = new List<Mesh>();
			foreach (var kvp in items) combined.AddRange(kvp.Value.Batch(root? root.transform : null, key, kvp.Key));
			
			if (Application.isPlaying) root.SetLayers(baseRoot.gameObject.layer);
			items.Clear();
			items = null;
			return combined;
		}
		
		/// <summary>
		/// Holds lists of CombineInstance, each list becoming one mesh; vertexCount is the running
		/// total of the last list.
		/// </summary>
		public class CombineItem
		{
			public int vertexCount;
			public List<List<CombineInstance>> items = new List<List<CombineInstance>>();
			
			public CombineItem (Transform root, Mesh mesh)
			{
				items = new List<List<CombineInstance>> { new List<CombineInstance>() };
				this.vertexCount = 0;
				Add(root, mesh);
			}
			
			public void Add (Transform root, Mesh mesh)
			{
				var combine = new CombineInstance();
				combine.mesh = mesh;
				// The world matrix bakes each source's placement into the combined vertices, so
				// they end up in world space.
				combine.transform = root.localToWorldMatrix;
				var tmpVertexCount = mesh.vertexCount + vertexCount;
				
				// For example, a running 65000 plus 600 gives 65600, so this mesh starts a new
				// list and the count resets to 600.
				if (tmpVertexCount >= 65535) 
				{
					items.Add( new List<CombineInstance>() { combine } );
					tmpVertexCount = mesh.vertexCount;
				} 
				else items[items.Count - 1].Add(combine);
				vertexCount = tmpVertexCount;
			}
			
			public List<Mesh> Batch(Transform root, Material key, string itemKey)
			{
				var i = 0;
				var result = new List<Mesh>();
				
				foreach (var newItem in items)
				{
					MeshFilter newObject = null;
					if (Application.isPlaying)
					{
						var newObjectRoot = new GameObject("BatchingItem_" + itemKey + "_" + i);
						newObjectRoot.transform.parent = root;
						newObjectRoot.transform.localScale = Vector3.one;
						newObject = newObjectRoot.AddComponent<MeshFilter>();
						var newRenderer = newObjectRoot.AddComponent<MeshRenderer>();
						newRenderer.sharedMaterial = key;
					}
					
					var newMesh = new Mesh();
					// CombineMeshes applies each instance's matrix and merges all of them into one
					// submesh.
					newMesh.CombineMeshes(newItem.ToArray());
					newMesh.RecalculateBounds();
					// The combined normals are replaced with ones computed from the merged
					// triangles.
					newMesh.RecalculateNormals();

					if (Application.isPlaying) newObject.sharedMesh = newMesh;
					result.Add(newMesh);
					i++;
				}
				// items is emptied and set to null, so each CombineItem can be built only once.
				items.Clear();
				items = null;
				return result;
			}
		}
	}
}
