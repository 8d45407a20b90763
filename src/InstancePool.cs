using System;
using System.Collections.Generic;

/// <summary>
/// One registered instance per type, found by Get without a scene search.
/// </summary>
public static class InstancePool
{
	static readonly Dictionary<Type, IInstance> instances = new Dictionary<Type, IInstance>();

	public static T Get<T>() where T : class, IInstance
	{
		IInstance instance;
		instances.TryGetValue(typeof(T), out instance);
		return instance as T;
	}

	public static void AddToPool(this IInstance instance)
	{
		instances[instance.GetType()] = instance;
	}

	/// <summary>
	/// Only the registered instance removes itself; a newer one of the same type stays.
	/// </summary>
	public static void RemoveFromPool(this IInstance instance)
	{
		IInstance current;
		if (instances.TryGetValue(instance.GetType(), out current) && current == instance) instances.Remove(instance.GetType());
	}
}
