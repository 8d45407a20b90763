/*
 * Collects user ids from a sequence of dictionaries and asks Unity's Social API to load those
 * profiles. The returned profiles are stored when the callback arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialUsersController
{
    private List<IUserProfile> userProfiles = new List<IUserProfile>();

    public SocialUsersController()
    {
    }

    public void LoadUsers(IEnumerable<object> data)
    {
        List<string> userIds = new List<string>();
        foreach (object entry in data)
        {
            // Each entry is expected to be a dictionary holding a profile dictionary. Entries
            // whose profile lacks the key are skipped, but a non-dictionary entry or a missing
            // profile throws in GetId.
            Dictionary<string, object> userData = entry as Dictionary<string, object>;
            string id = GetId(userData);
            if (!string.IsNullOrEmpty(id))
            {
                userIds.Add(id);
            }
        }

        Social.LoadUsers(userIds.ToArray(), OnUsersLoaded);
    }

    private void OnUsersLoaded(IEnumerable<IUserProfile> profiles)
    {
        // Each callback replaces any profiles stored earlier rather than adding to them.
        userProfiles = profiles.ToList();
       Debug.Log(userProfiles.Count);
    }

    private string GetId(Dictionary<string, object> data)
    {
        Dictionary<string, object> profile = (data[Constants.Parameters.PROFILE] as Dictionary<string, object>);
        return profile.ContainsKey(Constants.Parameters.KEY) ? profile[Constants.Parameters.KEY].ToString() : null;
    }

  
}
