using UnityEngine;
using UnityEngine.UI;
using Crystal;
using System.Collections;

/// <summary>
/// Intro card for an online match; counts both antes down into the pot, then the master client
/// starts the round for everyone.
/// </summary>
public class MatchedMenu : Photon.PunBehaviour
{
	[SerializeField] private Text TxtNameP1; // Player name
	[SerializeField] private Text TxtNameP2; // Opponent name
	[SerializeField] private Text TxtAnteP1; // Text of ante for player
	[SerializeField] private Text TxtAnteP2; // Text of ante for opponent
	[SerializeField] private Text TxtPot; // Text of pot
	[SerializeField] private AudioClip[] ClpCoin;

	/// <summary>
	/// With the 0.0333 s step below, one second gives about 30 ante steps, each playing a coin
	/// sound.
	/// </summary>
	private float AnimAnteTime = 1f; // Seconds of ante to pot animation
	private float AnteInterval = 0.0333f; // Seconds between ante steps

	private int Ante; // Ante for this matchup
	private Versus Vs;
	private TweenCollection TwnCol;
	private AudioSource AudCoin;

	private void Awake()
	{
		// Parent to main view
		var mainCanvas = GameObject.FindWithTag("MainCanvas");
		this.transform.SetParent(mainCanvas.transform, false);

		// Destroy old MatchMenu (it will be null on first match)
		var oldMenu = GameObject.FindWithTag("MatchingMenu");
		if (oldMenu != null) Destroy(oldMenu);

		// Set up text boxes
		TxtNameP1.text = SocialManager.GetUsername();
		TxtNameP2.text = Versus.GetOpponentName();
		TxtAnteP1.text = Versus.CurrAnte.ToString();
		TxtAnteP2.text = Versus.CurrAnte.ToString();
		TxtPot.text = "0";

		// Ante fields show the starting ante here so the countdown in AnimAnte begins from full.
		TwnCol = GetComponent<TweenCollection>();
		Vs = GameObject.FindWithTag("Versus").GetComponent<Versus>();
		AudCoin = AudioWrap.AddSource(
			gameObject, AudioBank.Get.GrpUI, 1f, 500f, 0f, 1f, 1f
		);
	}

	private void OnEnable()
	{
		EventManager.OnGame += Deactivate;
	}

	private void OnDisable()
	{
		EventManager.OnGame -= Deactivate;
	}

	private void Deactivate()
	{
		TwnCol.RunTweenOuts();
	}

	public void AnimateAnte()
	{
		StartCoroutine(AnimAnte());
	}

	private IEnumerator AnimAnte()
	{
		// Give players a moment to take in this info
		yield return new WaitForSeconds(0.5f);

		float elapsed = 0f;
		while (elapsed < AnimAnteTime) {
			// Ante shrinks linearly as pot grows; with ante 100 and pot 200, at half time each
			// side shows 50 and the pot 100.
			string ante = ((int)(Versus.CurrAnte * (1f - elapsed / AnimAnteTime))).ToString();
			TxtAnteP1.text = ante;
			TxtAnteP2.text = ante;
			TxtPot.text = ((int)(Versus.CurrPot * elapsed / AnimAnteTime)).ToString();
			AudioWrap.PlayOneShot(AudCat.Sfx, AudCoin, ClpCoin[Random.Range(0, ClpCoin.Length)], 1f);
			yield return new WaitForSeconds(AnteInterval);
			elapsed += AnteInterval;
		}
		// The loop stops before elapsed reaches the full time, so final values are set here to
		// land exactly on zero and the full pot.
		TxtAnteP1.text = "0";
		TxtAnteP2.text = "0";
		TxtPot.text = Versus.CurrPot.ToString();

		// Start the round
		yield return new WaitForSeconds(1f);
		// Only the master client picks the seed and sends it via the server, so every client
		// starts the round with the same seed.
		if (PhotonNetwork.isMasterClient) {
			int seed = Util.SeedGet();
			Vs.photonView.RPC(
				"StartGame", PhotonTargets.AllViaServer, seed
			);
		}
	}

	// Disconnected from photon (happens after somebody leaves quitting)
	public override void OnDisconnectedFromPhoton()
	{
		LogWrap.LogError("Disconnected from Photon");
	}
}
