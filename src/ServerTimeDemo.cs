/*
 * Starts one server time fetch and logs Unity time alongside the stored server time before the
 * fetch, right after it starts, and five seconds later.
 */
using System;
using System.Collections;
using UnityEngine;
using Crystal;

public class ServerTimeDemo : MonoBehaviour
{
	[SerializeField]
	private bool UseTcp;
	
	private DateTime SVT;
	
	private IEnumerator Start()
	{
		LogTimes();
		
		if (UseTcp)
		{
			ServerTime.UseTcp = true;
		}
		ServerTime.Get(SetServerTime);
		// This log still shows the default time, because the fetch runs on another thread.
		LogTimes();
		
		yield return new WaitForSeconds(5f);
		LogTimes();
	}

	private void SetServerTime(DateTime svt)
	{
		SVT = svt;
		
		Debug.LogFormat("ServerTime (UTC) = {0}, IsValid = {1}", SVT.ToString(), ServerTime.IsValid(SVT));
	}
	
	private void LogTimes()
	{
		Debug.LogFormat("Unity Time.time = {0}, ServerTime (UTC) = {1}, IsValid = {2}", Time.time, SVT.ToString(), 
			ServerTime.IsValid(SVT));
	}

	private void OnApplicationQuit()
	{
		Debug.Log("Shutting down all server time fetch threads");
		// After this call, pending fetch threads return without calling back once their current
		// attempt or sleep ends.
		ServerTime.Shutdown();
	}
}
