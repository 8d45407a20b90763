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

	/// <summary>Sizes the widget to its texture in NGUI; no size is kept here.</summary>
	public void MakePixelPerfect()
	{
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
