/*
 * Holds keys and defaults for social sharing: the avatar file path under the persistent data
 * folder, a link, localization keys for the link and share texts, and a default image address.
 */
using System.IO;
using UnityEngine;

namespace Constants
{
	public static class FBConstants
	{
		private const string FILE_NAME = "user.png";
		
		public static string UserAvatar
		{
			get
			{
				return Path.Combine(Application.persistentDataPath, FILE_NAME);
			}
		}
		
		public const string LINK = "http://link.example/game";
		public const string LINK_CAPTION_KEY = "LinkCaptionKey";
		public const string LINK_NAME_KEY = "LinkNameKey";
		public const string SHARE_CAPTION_KEY = "ShareCaptionKey";
		public const string SHARE_DESCRIPTION_KEY = "ShareDescriptionKey";
		public const string IMAGE_DEFAULT = "https://images.example/default.png";
	}
}
