/*
 * Shows the remote opponent's x position as text, clamped at zero and truncated, and finds the
 * opponent by tag or takes it from SetOpponent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreOpponent : MonoBehaviour
{
	private Transform TfmOpponent;
	
	private Text TxtOpponent;

	private int OppScore;

	private void Awake()
	{
		TxtOpponent = GetComponent<Text>();
		TxtOpponent.text = "0";
	}

	/// <summary>
	/// Polls up to five times, one second apart. If no opponent turns up, the text stays at 0 until
	/// SetOpponent is called.
	/// </summary>
	private IEnumerator Start()
	{
		// Opponent will not be in scene yet
		for(int i = 0; i < 5; i ++)
		{
			GameObject plr = GameObject.FindWithTag("PlrNetRemote");

			if(plr != null)
			{
				TfmOpponent = plr.transform;
				break;
			}

			yield return new WaitForSeconds(1f);
		}
	}

	private void Update()
	{
		if(TfmOpponent != null)
		{
			int plrScore = (int)Mathf.Max(0f, TfmOpponent.position.x);
			
			if(plrScore != OppScore)
			{
				OppScore = plrScore;
				TxtOpponent.text = OppScore.ToString();
			}
		}
	}

	public void SetOpponent(Transform opponent)
	{
		TfmOpponent = opponent;
	}
}
