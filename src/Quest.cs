/*
 * Daily quest incentive built on QuestTracker. Start shows the highlight when the quest is done
 * and then updates a countdown every second while the three-hour cooldown runs. Activate pays the
 * coin reward, records the activation time and clears the quest.
 */
using System;
using System.Collections;
using UnityEngine;

/**
 * The daily quest.
 **/
public class Quest : IncentiveTimed {
	private static DateTime LastActivation;
	/// <summary>
	/// Seconds, equal to three hours; used for both availability and the notification delay.
	/// </summary>
	private const int Cooldown = 10800;
	private const string KeyNextQuest = "QNext";
	private const string KeyLastActivation = "ffc40200";

	private TimeSpan NotifyMin = new TimeSpan(5, 00, 00);
	private TimeSpan NotifyMax = new TimeSpan(18, 00, 00);


	protected override void Awake() {
		// Refreshed first so the Status handed to LocIncentive is current.
		QuestTracker.Refresh();
		
		base.Awake();
		
		LocIncentive.SetVars(QuestTracker.Status);
		
		GetComponentInChildren<IncentiveImg>().Set(IncentImg.Coin);
	}
	
	
	private void Start() {
		// . Play the highlight when the quest is done.
		if (IsComplete()) {
			RunHighlight();
		}
		
		StartCoroutine(UpdateProperties());
	}
	
	
	private IEnumerator UpdateProperties() {
		// Each second the remaining time is shown as hours, minutes and seconds, for example 3725
		// becomes 1, 2 and 5.
		while (gameObject != null) {
			// . If quest hasn't expired.
			if (!IsCooldownComplete(KeyLastActivation, Cooldown)) {
				int sec = CooldownRemaining(GetLastActivation(KeyLastActivation), Cooldown);
				
				if (sec > 0) { 
					TimeSpan s = new TimeSpan(0, 0, sec);
					
					LocIncentive.SetVars(
						s.Hours,
						s.Minutes,
						s.Seconds
					);
					
					// The key is only switched when it differs, not reset on every tick.
					if (!LocIncentive.GetKey().Equals(KeyNextQuest)) {
						LocIncentive.SetKey(KeyNextQuest);
					}
				}
			}
			
			yield return new WaitForSeconds(1f);
		}
	}


	protected override string GetTextKey() {
		return QuestTracker.TextKey;
	}


	protected override bool IsComplete() {
		return QuestTracker.IsComplete();
	}


	protected override void Activate() {
		// Time is startup time plus real elapsed seconds, so it follows Settings.StartupTime
		// rather than the device clock.
		LastActivation = Settings.StartupTime.AddSeconds(Time.realtimeSinceStartup);
		SetLastActivation(KeyLastActivation, LastActivation);
		
		EventManager.FireCoinShower(new CoinShowerEventArgs(QuestTracker.RewardAmt, 0, true));
		FireReward();
		QuestTracker.Clear();
		StopHighlight();
		
		// . Notif. Only schedule if between time range.
		TimeSpan t = DateTime.Now.TimeOfDay;
		// A notification is scheduled only between 05:00 and 18:00 local time.
		if (Crystal.Util.IsInRange(t, NotifyMin, NotifyMax)) {
			Notify.Schedule(Cooldown, "NotifQuest");
		}
	}


	public static bool IsAvailable() {
		// . The arcane initialization. Only required once - every client.
		if (Settings.IsServerTime() && !PlayerPrefs.HasKey(KeyLastActivation)) {
			SetLastActivation(KeyLastActivation, Settings.StartupTime);
		}
		
		// . If cooldown complete, or the active quest is complete.
		return IsCooldownComplete(KeyLastActivation, Cooldown) || (Settings.IsServerTime() && QuestTracker.IsActive() && QuestTracker.IsComplete());
	}
}
