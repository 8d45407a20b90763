/*
 * Creates a 256 by 256 render texture with a 16-bit depth buffer. The camera renders into it and
 * the material shows it. useMipMaps is read once, in Start.
 */
using UnityEngine;

public class setRenterTextureMipmaps : MonoBehaviour {

	public RenderTexture m_ReflectionTexture;
	public Material mat;
	public Camera cam;
	public bool useMipMaps = true;
	private void Start()
	{
		
		m_ReflectionTexture = new RenderTexture (256, 256, 16);
		m_ReflectionTexture.name = "__MirrorReflection";
		m_ReflectionTexture.isPowerOfTwo = true;
		m_ReflectionTexture.hideFlags = HideFlags.DontSave;
		m_ReflectionTexture.antiAliasing = 1;
		m_ReflectionTexture.useMipMap = useMipMaps;
		cam.targetTexture = m_ReflectionTexture;
		mat.mainTexture = m_ReflectionTexture;
		
	}

	/// <summary>
	/// DontSave textures are not unloaded along with the scene, so this method releases it.
	/// </summary>
	private void OnDestroy()
	{
		DestroyImmediate(m_ReflectionTexture);
	}
}
