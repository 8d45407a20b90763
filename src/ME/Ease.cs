/*
 * Easing curves for ME.Tweener tweens, where Linear is the default.
 */
namespace ME
{
	public enum Ease
	{
		Linear,
		OutExpo,
	}
}
