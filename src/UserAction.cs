using System;

/// <summary>
/// An achievement: reaching count of a category, counted by the checker of checkerType.
/// </summary>
[Serializable]
public class UserAction : SerializableClass
{
	public string id;

	public UserActionCategory category;

	public UserActionCheckerType checkerType;

	/// <summary>
	/// The target progress.
	/// </summary>
	public float count;

	public float progress;

	public UserActionStatus status;

	public string titleKey;

	public string descriptionKey;
}
