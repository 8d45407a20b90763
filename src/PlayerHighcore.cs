/*
 * Declares an empty SerializableClass subclass with no fields or methods.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerHighcore:SerializableClass
{
}
