// Stand-in for NGUI's widgets (UILabel, UISprite, UITexture, UISlider, UIPanel): they keep their values; no rendering.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
}

public class UITexture : MonoBehaviour
{
	public Texture2D mainTexture;
	public float alpha = 1f;
	public int width = 100, height = 100;

	/// <summary>Sizes the widget to its texture.</summary>
	public void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	/// <summary>Always within 0..1.</summary>
	public float value
	{
		get { return mValue; }
		set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
