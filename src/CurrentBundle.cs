/*
 * Holds fixed app identity and version values as static read-only fields, with the version given
 * both as a string and as integers.
 */
using UnityEngine;

public static class CurrentBundle
{
	public readonly static string id = "com.cyrevex.roadsmash";
	public readonly static string version = "1.5.00";
	public readonly static int versionInt = 1500;
	public readonly static int versionStrong = 15;
	public readonly static int versionSub = 0;
}
