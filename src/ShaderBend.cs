using UnityEngine;

/// <summary>
/// Bends the road: hands the bend and its distance to the road shaders as globals.
/// </summary>
public class ShaderBend : MonoBehaviour
{
	public float x;
	public float y;
	public float offset;

	public void SetX(float value)
	{
		x = value;
		Shader.SetGlobalFloat("_BendX", x);
	}

	public void SetY(float value)
	{
		y = value;
		Shader.SetGlobalFloat("_BendY", y);
	}

	public void SetOffset(float value)
	{
		offset = value;
		Shader.SetGlobalFloat("_BendOffset", offset);
	}

	/// <summary>
	/// Changes the size of the bend: a negative delta brings a bend to either side toward straight.
	/// </summary>
	public float IncX(float delta)
	{
		SetX(x < 0f ? x - delta : x + delta);
		return x;
	}
}
