using UnityEngine;

public class AchievementWindow : MonoBehaviourExt
{
	public Showable achievementShowable;

	public UILabel titleLabel;

	public UILabel descriptionLabel;

	public static AchievementWindow Instance { get; private set; }

	private void Awake()
	{
		AchievementWindow.Instance = this;
	}

	/// <summary>
	/// Null or empty text keeps whatever the label showed before, so old text can be shown again.
	/// </summary>
	public void ShowAchievement(string title, string description)
	{
		if (!string.IsNullOrEmpty(title))
		{
			this.titleLabel.text = title;
		}
		if (!string.IsNullOrEmpty(description))
		{
			this.descriptionLabel.text = description;
		}
		this.achievementShowable.Show();
		// Hides after a fixed three seconds; a second call within that time stops the earlier timer
		// and starts its own.
		base.StopAllCoroutines();
		base.StartCoroutine(base.WaitAndCall(3f, delegate
		{
			this.achievementShowable.Hide();
		}));
	}

	[ContextMenu("Test")]
	private void Test()
	{
		this.ShowAchievement(null, null);
	}
}
