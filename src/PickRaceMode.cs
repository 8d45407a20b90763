using System;
using UnityEngine;

/// <summary>
/// The race picked on the roadmap: the point it was picked from and its map.
/// </summary>
public class PickRaceMode
{
	public static PickRaceMode createdRandom;

	public int index;

	public int track;

	public static PickRaceMode CreateRandom(int index)
	{
		return new PickRaceMode
		{
			index = index,
			track = UnityEngine.Random.Range(0, Enum.GetNames(typeof(RaceMap)).Length)
		};
	}
}
