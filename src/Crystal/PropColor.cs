/*
 * Cycles the renderer's materials through the Colors array, blending each color into the next over
 * CycleTime seconds and wrapping from the last back to the first. Awake checks the settings, and
 * with fewer than two colors Update does nothing. The blend goes to the ShaderProperty when one is
 * named, otherwise to the material's main color.
 */
using UnityEngine;

namespace Crystal
{
public class PropColor : PropMaterial
{
	[SerializeField]
	private Color[] Colors;
	
	[SerializeField]
	private float CycleTime = 2f;
	
	[SerializeField]
	private string ShaderProperty;
	
	private int ShaderId;
	private float Elapsed;
	private int CurrIdx;
	
	private bool InvalidSettings;

	private int NextIdx
	{
		get
		{
			return CurrIdx == (Colors.Length - 1) ? 0 : CurrIdx + 1;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		
		if (Colors.Length < 2)
		{
			InvalidSettings = true;
			LogWrap.LogError("At least 2 colors need to be defined on " + name);
		}
		if (CycleTime <= 0f)
		{
			CycleTime = 1f;
			LogWrap.LogErrorFormat("Cycle time is invalid on {0} (less than or equal to zero), it was reset to {1}", name, CycleTime);
		}
		if (!string.IsNullOrEmpty(ShaderProperty))
		{
			ShaderId = Shader.PropertyToID(ShaderProperty);
		}
	}

	private void Update()
	{
		if (!InvalidSettings)
		{
			Elapsed += Time.deltaTime;
			
			// Example: three colors, CycleTime 2 and Elapsed 5 give 5 % 6 = 5 and 5 / 2 = 2.5, so
			// CurrIdx is 2, NextIdx wraps to 0 and the blend factor is (5 % 2) / 2 = 0.5.
			CurrIdx = (int)((Elapsed % (CycleTime * Colors.Length)) / CycleTime);
			
			Color lerpedColor = Color.Lerp(Colors[CurrIdx], Colors[NextIdx],
				(Elapsed % CycleTime) / CycleTime);
			
			for (int i=0; i<Mats.Length; ++i)
			{
				if (string.IsNullOrEmpty(ShaderProperty))
				{
					Mats[i].color = lerpedColor;
				}
				else
				{
					Mats[i].SetColor(ShaderId, lerpedColor);
				}
			}

			Rend.materials = Mats;
		
			if (LogWrap.DbgPropAnim)
			{
				LogWrap.LogFormat(LogCat.PropAnim, "PropColor: Elapsed {0}, CurrIdx " +
					"{1}, NextIdx {2}", Elapsed.ToString("F3"), CurrIdx, NextIdx);
			}	
		}		
	}
}
}
