/*
 * Cycles the color of every Graphic under the target through the Colors array across Length
 * seconds. Init collects the Graphics and marks the tween Valid only with at least one Graphic,
 * two colors and a positive Length; otherwise it logs an error, and SnapToFrom and Run do nothing.
 * Each frame picks the current color slice and blends toward the next, wrapping from the last
 * color to the first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
	[System.Serializable]
	public class TweenColor : Tween
	{
		// ******** INSPECTOR INPUTS ********

		[SerializeField] Color32[]					Colors; 	


		// ******** PRIVATE VARIABLES ********

		private Graphic[] 							Gfx;
		private bool 								Valid;


		// ******** TWEEN METHODS ********

		public override void Init (RectTransform rectTfm, bool loop, int loopLimit = 0)
		{
			base.Init(rectTfm, loop, loopLimit);
			if (Enabled) 
			{ 
				Style = TweenStyle.Color; 
				Gfx = RectTfm.GetComponentsInChildren<Graphic>(); 

				// Length must be positive because Run divides by Length and by Length /
				// Colors.Length.
				if(Gfx.Length > 0 && Colors.Length >= 2 && Length > 0) { Valid = true; }
				else { LogWrap.LogError("Invalid settings on TweenColor - requires a Graphic component, at least 2 colors, and a tween length > 0"); }
			}
		}

		public override void SnapToFrom()
		{
			if (Enabled && Valid) 
			{
				// Skips Graphics destroyed since Init collected them.
				foreach (Graphic gfx in Gfx) { if(gfx != null) { gfx.color = Colors[0]; } }
			}
		}

		public override IEnumerator Run ()
		{
			if (Enabled && Valid) 
			{
				StopCommand = false;

				if(LogWrap.DbgTween) { LogDelay(RectTfm, Gfx[0].color.ToString()); }
				if(Delay > 0) { yield return new WaitForSeconds(Delay); }
				AudioWrap.Play(AudCat.Sfx, AudStart, OnStart);
				
				float elapsed = 0;
				int currId = 0;
				int nextId = 0;
				while (elapsed < Length || ContinueLooping(elapsed))
				{	
					// Each color gets an equal slice of Length: with Length 3, three colors and
					// elapsed 1.5, currId is 1.5 / 3 * 3 = 1, nextId is 2, and the blend fraction
					// is (1.5 % 1) / 1 = 0.5.
					currId = (int)((elapsed % Length)/ Length * Colors.Length);
					nextId = NextId(currId);
					Color32 newCol = Color32.Lerp(Colors[currId], Colors[nextId], (elapsed % (Length / Colors.Length)) / (Length / Colors.Length));
					foreach (Graphic gfx in Gfx) { if(gfx != null) { gfx.color = newCol; } }
					if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, currId.ToString(), nextId.ToString(), newCol.ToString()); }
					yield return null;

					elapsed += Time.deltaTime;
					if(StopCommand) { StopCommand = false; yield break; }
				}

				// The finished tween rests on the array's last color.
				Color32 endCol = Colors[Colors.Length-1];
				foreach (Graphic gfx in Gfx) { if(gfx != null) { gfx.color = endCol; } }
				AudioWrap.Play(AudCat.Sfx, AudEnd, OnEnd);
				if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, currId.ToString(), nextId.ToString(), endCol.ToString()); }
			}
		}

		private int NextId(int currId)
		{
			return currId == Colors.Length -1 ? 0 : currId + 1;
		}
	}
}
