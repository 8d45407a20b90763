using UnityEngine;

namespace ME
{
	public static class MathX
	{
		/// <summary>
		/// The index-th of count points spread evenly over an arc of angle degrees starting at offset
		/// degrees, e.g. 3 points over 90 give 0, 45 and 90; a full circle leaves no double point.
		/// </summary>
		public static Vector2 ArrangeByCircle(int index, int count, float angle, float radius, float offset)
		{
			var step = (count > 1 && angle < 360f) ? angle / (count - 1) : angle / count;
			var rad = (offset + step * index) * Mathf.Deg2Rad;
			return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad)) * radius;
		}
	}
}
