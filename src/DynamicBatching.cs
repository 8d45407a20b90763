/*
 * Splits single-material meshes under a root into child chunk meshes of at most maxVertices
 * vertices each. DynamicBatching.Batch sets up a DynamicBatchingItem with a limit of 180. Its
 * Batch method picks each mesh that is over the limit or whose object has a non-unit local scale,
 * and hands it to Split. Split bakes the object's scale into the chunk vertices and builds the
 * chunks as new children. Batch then removes the object's own filter and renderer.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;


public static class DynamicBatching
{
	/// <summary>
	/// The list of created chunk objects is dropped here.
	/// </summary>
	public static void Batch(GameObject root, bool markAsStaticAfterBatch = false)
	{
		var item = new DynamicBatchingItem { root = root, maxVertices = 180 };
		item.Batch(markAsStaticAfterBatch);
	}

	public static void BatchAndSave(GameObject root)
	{
	}
}


/// <summary>
/// Keeps the root and the vertex limit as serializable fields, so a Unity object can hold an
/// instance of this class.
/// </summary>
[Serializable]
public class DynamicBatchingItem
{
	public GameObject root;

	public int maxVertices = 180;


	/// <summary>
	/// Returns null when root is null; otherwise it returns every chunk object created, which may
	/// be an empty list. Inactive children are searched too.
	/// </summary>
	public List<GameObject> Batch(bool markAsStaticAfterBatch = false)
	{
		if (root == null) return null;
		
		var meshFilters = root.GetComponentsInChildren<MeshFilter>(true);
		var resultBatchObjets = new List<GameObject>();

		foreach (var meshFilter in meshFilters)
		{
			var mesh = meshFilter.sharedMesh;
			if (mesh == null) continue;
			
			var meshRenderer = meshFilter.GetComponent<MeshRenderer>();
			// A small mesh can still qualify. For example, a 100-vertex mesh on an object scaled
			// (2,2,2) is split, so that its scale can be baked into the vertices.
			var needBatching = mesh.vertexCount > maxVertices || meshFilter.transform.localScale != Vector3.one;
			if (!needBatching) continue;
			
			//batch only objects with 1 material
			if (meshRenderer.sharedMaterials.Length == 1)
			{
				resultBatchObjets.AddRange(Split(meshFilter.gameObject, mesh, meshRenderer.sharedMaterial, markAsStaticAfterBatch));
				// The originals go only after the chunks exist, so the object then draws only
				// through its new children.
				GameObject.DestroyImmediate(meshFilter);
				GameObject.DestroyImmediate(meshRenderer);
			}
		}
		return resultBatchObjets;
	}
	
	/// <summary>
	/// Bit flags for the vertex channels the source mesh carries; Split allocates and copies only
	/// the flagged channels.
	/// </summary>
	enum AttributeMask
	{
		Positions = 1,
		Colors = 2,
		UVs = 4,
		UV2s = 8,
		Normals = 16,
		Tangents = 32,
		BoneWeights = 64,
		Bindposes = 128,
	}

	List<GameObject> Split(GameObject root, Mesh mesh, Material material, bool markAsStaticAfterBatch)
	{
		// A channel counts as present when its array is non-empty. For example, positions, UVs and
		// normals give 1|4|16 = 21.
		AttributeMask attributes = (AttributeMask)(
			(mesh.vertices.Length > 0    ? (int)AttributeMask.Positions : 0) |
				(mesh.colors32.Length > 0    ? (int)AttributeMask.Colors    : 0) |
				(mesh.uv.Length > 0          ? (int)AttributeMask.UVs       : 0) |
				(mesh.uv2.Length > 0         ? (int)AttributeMask.UV2s      : 0) |
				(mesh.normals.Length > 0     ? (int)AttributeMask.Normals   : 0) |
				(mesh.tangents.Length > 0    ? (int)AttributeMask.Tangents  : 0) |
				(mesh.boneWeights.Length > 0 ? (int)AttributeMask.BoneWeights : 0) |
				(mesh.bindposes.Length > 0   ? (int)AttributeMask.Bindposes : 0));
		
		// triangle is the offset in mesh.triangles of the next unused triangle. It is shared by
		// all chunks, so each chunk resumes where the previous one stopped.
		var meshDone = false;
		var triangle = 0;

		// Scale is baked into chunk positions and then reset to one, so the chunks keep the same
		// size without being scaled twice; children already there take the scale over.
		var parentScale = root.transform.localScale;
		foreach (Transform child in root.transform)
		{
			child.localPosition = Vector3.Scale(child.localPosition, parentScale);
			child.localScale = Vector3.Scale(child.localScale, parentScale);
		}
		root.transform.localScale = Vector3.one;
		var resultObjects = new List<GameObject>();		//resulting batched objects

		int index = 0;
		while (!meshDone)
		{
			// Each chunk sits at the root's origin with identity rotation and unit scale, because
			// its vertices are already in root space with the scale baked in.
			var obj = new GameObject("DynamicBatching" + index);	//create new batch object
			obj.transform.parent = root.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;

			if (markAsStaticAfterBatch) obj.isStatic = true;

			var meshFilter = obj.AddComponent<MeshFilter>();
			var meshRenderer = obj.AddComponent<MeshRenderer>();
			var resultMesh = new Mesh();
			//vertices index in batched object, indexed by actual index at combined object vertices
			var newIndexByOldIndex = new Dictionary<int, int>();

			var indices = new List<int>();

			int n = 0;
			while (!meshDone)
			{
				// A triangle can add up to 3 new vertices, so the chunk closes once fewer than 3
				// slots remain. With 180, a triangle is still tried at n = 177, so a chunk never
				// exceeds 180 vertices.
				if (n > maxVertices - 3) break;
				
				//trying to add triangle
				for (int i = 0; i < 3; i++)
				{
					var oldIndex = mesh.triangles[triangle + i];
					int newIndex;
					// A vertex shared by triangles in the same chunk is remapped once; a vertex
					// shared across chunks is copied into each of them.
					if (!newIndexByOldIndex.TryGetValue(oldIndex, out newIndex))
					{
						newIndex = n++;
						newIndexByOldIndex.Add(oldIndex, newIndex);
					}
					indices.Add(newIndex);
				}
				triangle += 3;	//next triangle
				// Reaching the end of the index array finishes both the current chunk and the
				// outer loop.
				if(triangle == mesh.triangles.Length) meshDone = true;
			}
			
			var vertices = (attributes & AttributeMask.Positions) > 0 ? new Vector3[n] : null;
			var colors = (attributes & AttributeMask.Colors)    > 0 ? new Color32[n] : null;
			var uv = (attributes & AttributeMask.UVs) > 0 ? new Vector2[n] : null;
			var uv2 = (attributes & AttributeMask.UV2s)      > 0 ? new Vector2[n] : null;
			var normals = (attributes & AttributeMask.Normals)   > 0 ? new Vector3[n] : null;
			var tangents = (attributes & AttributeMask.Tangents)  > 0 ? new Vector4[n] : null;
			var boneWeights = (attributes & AttributeMask.BoneWeights) > 0 ? new BoneWeight[n] : null;
			// Bind poses belong to the bones, which the bone weights keep their indices to.
			var bindposes = (attributes & AttributeMask.Bindposes) > 0 ? mesh.bindposes	: null;
			
			// Copies each used old vertex into its new slot. Positions are multiplied by the old
			// local scale, so x = 0.5 under scale 2 becomes 1 and the chunk keeps its drawn size.
			foreach (var pair in newIndexByOldIndex)
			{
				if ((attributes & AttributeMask.Positions) > 0)
				{
					vertices[pair.Value] = mesh.vertices[pair.Key];
					vertices[pair.Value] = new Vector3(vertices[pair.Value].x * parentScale.x, vertices[pair.Value].y * parentScale.y, vertices[pair.Value].z * parentScale.z);
				}
				
				if ((attributes & AttributeMask.Colors) > 0)
					colors[pair.Value] = mesh.colors32[pair.Key];
				
				if ((attributes & AttributeMask.UVs) > 0)
					uv[pair.Value] = mesh.uv[pair.Key];
				
				if ((attributes & AttributeMask.UV2s) > 0)
					uv2[pair.Value] = mesh.uv2[pair.Key];
				
				if ((attributes & AttributeMask.Normals) > 0)
					normals[pair.Value] = mesh.normals[pair.Key];
				
				if ((attributes & AttributeMask.Tangents) > 0)
					tangents[pair.Value] = mesh.tangents[pair.Key];
				
				if ((attributes & AttributeMask.BoneWeights) > 0)
					boneWeights[pair.Value] = mesh.boneWeights[pair.Key];
			}
			
			if ((attributes & AttributeMask.Positions) > 0)
				resultMesh.vertices = vertices;
			
			if ((attributes & AttributeMask.Colors) > 0)
				resultMesh.colors32 = colors;
			
			if ((attributes & AttributeMask.UVs) > 0)
				resultMesh.uv = uv;
			
			if ((attributes & AttributeMask.UV2s) > 0)
				resultMesh.uv2 = uv2;
			
			if ((attributes & AttributeMask.Normals) > 0)
				resultMesh.normals = normals;
			
			if ((attributes & AttributeMask.Tangents) > 0)
				resultMesh.tangents = tangents;
			
			if ((attributes & AttributeMask.BoneWeights) > 0)
				resultMesh.boneWeights = boneWeights;
			
			if ((attributes & AttributeMask.Bindposes) > 0)
				resultMesh.bindposes = bindposes;
			
			// Triangles are set after the vertex arrays, because Unity checks the indices against
			// the current vertex count.
			resultMesh.triangles = indices.ToArray();
			resultMesh.RecalculateBounds();
			// Passing true releases the CPU-side copy, so chunk meshes can no longer be read from
			// script.
			resultMesh.UploadMeshData(true);
			meshFilter.sharedMesh = resultMesh;
			meshRenderer.sharedMaterial = material;

			resultObjects.Add(obj);
			++index;
		}
		return resultObjects;
	}
}
