/*
 * Fetches the device's country by IP from a public geolocation JSON service and hands the parsed
 * result to a callback.
 */
using System;
using System.Collections.Generic;

public class CountryUtils
{
	public static void GetCountryInformation(Action<Country> callback)
	{
		string url = "http://ip-api.com/json";

		Loom.Download(url, null, result =>
		                 {
			// The callback gets an object even when the download fails. Its status then stays
			// unset, so IsValid is false.
			var country = new Country();

			if (!result.HasError)
			{
				var dictionary = Facebook.MiniJSON.Json.Deserialize(result.value) as Dictionary<string, object>;
				country.LoadFromDictionary(dictionary);
			}

			if (callback != null)
			{
				callback(country);
			}
		});
	}
}

public class Country : SerializableClass
{
	public bool IsValid
	{
		get
		{
			return status == "success";
		}
	}
	
	public string status;
	
	public string country;
	
	public string countryCode;
	
	public string city;
}
