using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings of one bundle id: its name, store key and per-platform ids.
/// </summary>
[Serializable]
public class Configuration
{
	public string bundleID;
	public string name;
	public List<PlatformConfiguration> platformConfigs;
	/// <summary>
	/// The store's base64 public key, used to check purchase receipts.
	/// </summary>
	public string unibillKey;

	public PlatformConfiguration GetPlatformConfig(RuntimePlatform platform)
	{
		foreach (var config in this.platformConfigs)
		{
			if (config.platform == platform) return config;
		}
		return null;
	}
}
