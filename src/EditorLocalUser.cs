/*
 * A local user that always reports itself authenticated and not underage. It gives the device name
 * and the player's UID, and answers Authenticate and LoadFriends with success at once. Friends,
 * image and state stay unset.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;
using System;

public class EditorLocalUser : IUserProfile, ILocalUser
{
	public string userName
	{ 
		get { return SystemInfo.deviceName; }
	}

	public string id 
	{
		get { return DataModel.PlayerInfo.UID; }
	}

	public bool isFriend
	{
		get; private set;
	}
	
	public UserState state 
	{
		get; private set;
	}

	public Texture2D image 
	{
		get; private set;
	}

	public void Authenticate(Action<bool> callback)
	{
		if (callback != null)
			callback(true);
	}

	public void LoadFriends(Action<bool> callback)
	{
		if (callback != null)
			callback(true);
	}

	public IUserProfile[] friends 
	{
		get; private set;
	}

	public bool authenticated 
	{
		get { return true; }
	}

	public bool underage 
	{
		get { return false; }
	}
}
