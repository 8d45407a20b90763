/*
 * Draws a solid or wire gizmo cube rotated about its center by temporarily replacing
 * Gizmos.matrix, then restoring the caller's matrix.
 */
using UnityEngine;

public static class GizmosExt
{
	public static void DrawCube(Vector3 position, Vector3 size, Quaternion rotation, bool wired = false)
	{
		var backupMatrix = Gizmos.matrix;
		var cubeTransform = Matrix4x4.TRS(position, rotation, Vector3.one);
		
		Gizmos.matrix = cubeTransform;
		
		if (!wired) Gizmos.DrawCube(Vector3.zero, size);
		else        Gizmos.DrawWireCube(Vector3.zero, size);
		
		Gizmos.matrix = backupMatrix;
	}
}
