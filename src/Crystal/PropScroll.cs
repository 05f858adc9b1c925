/*
 * Scrolls the main texture offset of every material by Speed per second.
 */
using UnityEngine;

namespace Crystal
{
public class PropScroll : PropMaterial
{
	[SerializeField]
	private Vector2 Speed;
	
	private Vector2 Offset;
	
	private void Update()
	{
		Offset += Speed * Time.deltaTime;
		
		// Wraps each axis: 0.9 plus 0.3 becomes 0.2; negative speeds give values between -1 and 0,
		// because % keeps the sign.
		Offset = new Vector2(Offset.x % 1f, Offset.y % 1f);
		
		for (int i=0; i<Mats.Length; ++i)
		{
			Mats[i].mainTextureOffset = Offset;
		}

		Rend.materials = Mats;
		
		if (LogWrap.DbgPropAnim)
		{
			LogWrap.LogFormat(LogCat.PropAnim, "PropOffset: Offset {0}, Time {1}", 
				Offset.ToString("F3"), Time.time);
		}
	}
}
}
