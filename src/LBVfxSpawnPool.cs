using UnityEngine;

/// <summary>
/// Keeps spent effects: a despawned effect is switched off for reuse.
/// </summary>
public class LBVfxSpawnPool : MonoBehaviour
{
	public static LBVfxSpawnPool instance;

	void Awake()
	{
		instance = this;
	}

	public void Despawn(Component effect)
	{
		if (effect != null)
		{
			effect.gameObject.SetActive(false);
		}
	}
}
