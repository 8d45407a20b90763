/*
 * Maps a package identifier to a configuration holding ad and analytics keys for each platform.
 * The Configurator component is found in the scene once and then cached. It looks up
 * CurrentConfiguration by the running Android package name, and PlatformConfiguration narrows that
 * to the entry for the running platform. Lookups that find nothing add a new entry to the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlatformConfiguration
{
	public RuntimePlatform platform;
	public string admobBannerID;
	public string admobInterstitialID;
	public string unityAdsID;
	public string supersonicId;
	public string devToDevKey;
	public string devToDevSecret;
}

[ExecuteInEditMode]
public class Configurator : MonoBehaviour 
{
	public List<Configuration> configurations;

	private static Configurator instance;
	
	public static Configurator Instance
	{
		get
		{
			return instance ?? (instance = FindObjectOfType<Configurator>());
		}
	}

	public Configuration CurrentConfiguration
	{
		get
		{
			return GetConfiguration(BundleUtilities.BundleIdentifier);
		}
	}
	
	/// <summary>
	/// Uses an exact string match over the list. A miss creates and appends an entry for Android,
	/// WP8 and iPhone, so later calls with the same id return that stored entry.
	/// </summary>
	public Configuration GetConfiguration(string bundleId)
	{
		foreach (Configuration _configuration in configurations)
		{
			if (bundleId == _configuration.bundleID)
			{
				return _configuration;
			}
		}
		
		return CreateConfiguration(bundleId);
	}
	
	Configuration CreateConfiguration(string bundleId)
	{
		Configuration _configuration = new Configuration 
		{
			bundleID = bundleId,
			platformConfigs = new List<PlatformConfiguration> 
			{
				new PlatformConfiguration { platform = RuntimePlatform.Android },
				new PlatformConfiguration { platform = RuntimePlatform.WP8Player },
				new PlatformConfiguration { platform = RuntimePlatform.IPhonePlayer }
			}
		};
		
		configurations.Add(_configuration);
		
		return _configuration;
	}

	public PlatformConfiguration PlatformConfiguration
	{
		get 
		{
			return CurrentConfiguration.GetPlatformConfig(UnityExtensions.platform);
		}
	}
}
