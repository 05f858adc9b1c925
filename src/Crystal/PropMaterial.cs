/*
 * Caches the renderer and its material array for subclasses to animate, and destroys those
 * materials on OnDestroy.
 */
using UnityEngine;

namespace Crystal
{
public class PropMaterial : MonoBehaviour
{
	protected Renderer Rend;
	protected Material[] Mats;
	
	protected virtual void Awake()
	{
		Rend = GetComponent<Renderer>();
	
		Mats = Rend.materials;
	}

	protected virtual void OnDestroy()
	{
		for (int i=0; i<Mats.Length; ++i)
		{
			Destroy(Mats[i]);
		}
	}
}
}
