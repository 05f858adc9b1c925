/*
 * Drives the prize reveal and decides which prize is won. OnPrize shows the background objects and
 * resets the chest when a prize opens, and hides them and destroys the spawned model when it
 * closes. Play starts the Animate coroutine, which runs the smasher, gears and sound, opens the
 * chest and then calls SpawnReward before the caller's callback. SpawnReward gets its prefab from
 * AssignReward, which charges coins and unlocks either an avatar or gives shields. The spawned
 * instance is kept in RewardModel until Deactivate removes it.
 */
using System.Collections;
using Crystal;
using UnityEngine;

/**
 * Animate a PrizeScreen reveal. This component
 * includes the gatekeepers for the Avatar prizes
 * and the reporting of achievements.
 **/
public class PrizeMachine : MonoBehaviour {
	[SerializeField] private PropRotateCurve PrizeSmasher;
	[SerializeField] private PropRotateCurve[] Gears;
	[SerializeField] private Animator AnmChest;
	
	/// <summary>
	/// Animator hash for the chest's "Open" bool, computed once in Awake and shared by Activate and
	/// Animate.
	/// </summary>
	private int HashOpen;

	[SerializeField] private GameObject[] Bgs;
	[SerializeField] private Transform TfmSpawn;
	[SerializeField] private TweenCurve SpawnCurve;
	[SerializeField] private ParticleSystem[] Confetti;
	
	[SerializeField] private float WaitSmash = 0.75f;
	[SerializeField] private float WaitChest = 0.3f;
	[SerializeField] private float WaitSpawn = 1f;

	private GameObject RewardModel;
	[SerializeField] private PrizeCamera Cam;
	
	[SerializeField] private AudioNode AudSmasher;


	private void Awake() {
		HashOpen = Animator.StringToHash("Open");
		// Backgrounds stay hidden until an OnPrize event with Open true arrives.
		SetBg(false);
	}


	private void OnEnable() {
		EventManager.OnPrize += OnPrize;
	}


	private void OnDisable() {
		EventManager.OnPrize -= OnPrize;
	}


	private void Activate() {
		SetBg(true);
		// Closes the chest so each reveal starts closed before Animate sets Open to true.
		AnmChest.SetBool(HashOpen, false);
	}


	private void Deactivate() {
		SetBg(false);
		Destroy(RewardModel);
	}


	private void OnPrize(PrizeEventArgs e) {
		if (e.Open) {
			Activate();
		} else {
			Deactivate();
		}
	}


	private void SetBg(bool on) {
		foreach (GameObject bg in Bgs) {
			bg.SetActive(on);
		}
	}
	
	
	/// <summary>
	/// Play the animation.
	/// </summary>
	public void Play(System.Action onComplete) {
		StartCoroutine(Animate(onComplete));
	}

	
	/// <summary>
	/// With the default waits the callback fires 0.75 + 0.3 + 1 = 2.05 seconds after the smash
	/// starts.
	/// </summary>
	private IEnumerator Animate(System.Action onComplete) {
		PrizeSmasher.Play(1);
		foreach (PropRotateCurve worm in Gears) {
			worm.Play(1);
		}
		AudSmasher.Play();
		
		yield return new WaitForSeconds(WaitSmash);
		
		AnmChest.SetBool(HashOpen, true);
		
		yield return new WaitForSeconds(WaitChest);
		
		SpawnReward();
		
		yield return new WaitForSeconds(WaitSpawn);
		
		// Complete
		onComplete();
	}
	
	
	private void SpawnReward() {
		Cam.ZoomIn();
		
		foreach (ParticleSystem confetti in Confetti) {
			// Stopping first restarts each confetti burst from the beginning, even if a previous
			// one is still playing.
			confetti.Stop();
			confetti.Play();
		}
		
		GameObject go = AssignReward(); 
		
		RewardModel = Instantiate(
			go,
			TfmSpawn.position, 
			TfmSpawn.rotation
		);
		
		// Kinda ghetto. Shield must be the only non-animatable.
		Animator a = RewardModel.GetComponent<Animator>();
		// A model without an Animator takes the shield branch: it is lifted 0.8 units, its
		// MeshRenderer casts shadows and an achievement is reported. An animated model gets the
		// active avatar's prize controller, which AssignReward has just selected.
		if (a == null) {
			RewardModel.transform.position += new Vector3(0f, 0.8f, 0f);
			
			MeshRenderer mr = RewardModel.GetComponentInChildren<MeshRenderer>();
			mr.shadowCastingMode =  UnityEngine.Rendering.ShadowCastingMode.On;
			
			SocialManager.ReportAchievement("YOUR_ACHIEVEMENT_ID", 100, false);
		} else {
			a.runtimeAnimatorController = Util.LoadResourceRAC(ResourceNames.Get(Avatars.GetActiveDefinition().PrizeController));
			
			SkinnedMeshRenderer smr = RewardModel.GetComponentInChildren<SkinnedMeshRenderer>();
			smr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}

		RewardModel.transform.rotation = TfmSpawn.rotation;
		// Zero scale lets the PropScale added below grow the model into view along SpawnCurve.
		RewardModel.transform.localScale = Vector3.zero;
		
		PropScale ps = RewardModel.AddComponent<PropScale>();
		ps.Set(SpawnCurve, 0.5f, false, Vector3.one * 1.5f);
		ps.Play(1);
		
		PropRotate pr = RewardModel.AddComponent<PropRotate>();
		pr.Set(new Vector3(0f, 45f, 0f));
	}


	private GameObject AssignReward() {
		GameObject go;
		
		// Deduct
		int idx;
		// Coins are taken on every call, whichever prize results.
		Coins.Subtract(WinPrize.Cost);
		
		// Assign an unlock to be returned
		if (!Avatars.IsUnlockOwned(1)) {
			// While avatar 1 is not owned it is always the prize; afterwards any index from 0 to
			// GetTotal() - 1 can be drawn.
			idx = 1;
		} else {
			// The upper bound is exclusive, so idx runs from 0 to GetTotal() - 1.
			idx = UnityEngine.Random.Range(0, Avatars.GetTotal());
		}
		AvatarDef def = Avatars.GetDefinition(idx);
		// && binds tighter than ||, so idx != 1 only limits the Gift case; for example an unowned
		// gift-locked idx 1 is unlocked, while a gift-locked idx 3 gives shields.
		if (Avatars.IsUnlockOwned(idx) || 
			def.Lock == AvatarLock.Purchase || 
			def.Lock == AvatarLock.Gift && idx != 1
		) {
			// The upper bound is exclusive, so two to four shields are showered.
			int shieldCount = UnityEngine.Random.Range(2, 5);
			EventManager.FireShieldShower(new ShieldShowerEventArgs(shieldCount, 0, true));
			go = Util.LoadResourceGO(ResourceNames.Get(PickupRsc.Shield) + ThemeRsc.Default);
		} else {
			// Unlocks and selects the avatar, then announces the new selection.
			Avatars.SetUnlocks(new int[]{idx});
			Avatars.SetIdx(idx);
			go = Avatars.GetRscModel(idx);
			Avatars.FireNewSelection();
						
			LogWrap.LogFormat(LogCat.Game, "Unlocked avatar {0} with index {1}", def.Name, idx);
		}
		
		// Analytic
		EventManager.FireReward(new RewardEventArgs(typeof(WinPrize).Name.ToLower()));
		
		return go;
	}
}
