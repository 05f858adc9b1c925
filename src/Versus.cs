using System.Collections.Generic;
using Crystal;
using UnityEngine;

/// <summary>
/// Versus mode over the network: a room for the chosen stake, the matched card, the match started
/// with one seed on both sides, the local player's actions mirrored to the other, and the result
/// once both scores are in.
/// </summary>
public class Versus : Photon.PunBehaviour
{
	public const string KoReasonTimer = "VsTimer";
	/// <summary>
	/// Resources path of a player's network mirror.
	/// </summary>
	private const string RscPlayerNet = "PlayerNet";

	[SerializeField] private GameObject PfbMatchingMenu; // Overlay while waiting, tagged MatchingMenu
	[SerializeField] private MatchedMenu PfbMatchedMenu;

	/// <summary>
	/// The stakes, one per stake button.
	/// </summary>
	public static readonly int[] Antes = { 5, 50, 250 };
	/// <summary>
	/// From the match's start until the restart after its result, so that no revive is offered
	/// while the result menu leads to game over.
	/// </summary>
	public static bool Active { get; private set; }
	/// <summary>
	/// Each player's stake in this match, and the pot both stakes make.
	/// </summary>
	public static int CurrAnte { get; private set; }
	public static int CurrPot { get; private set; }

	private readonly List<VsResult> Results = new List<VsResult>();
	private MatchedMenu Card;

	private void Awake()
	{
		Active = false;
	}

	private void OnEnable()
	{
		EventManager.OnMatchmake += OnMatchmake;
		EventManager.OnScore += OnScore;
		EventManager.OnKnockout += OnKnockout;
		EventManager.OnShield += OnShield;
		EventManager.OnShieldConsumed += OnShieldConsumed;
		EventManager.OnRestart += OnRestart;
	}

	private void OnDisable()
	{
		EventManager.OnMatchmake -= OnMatchmake;
		EventManager.OnScore -= OnScore;
		EventManager.OnKnockout -= OnKnockout;
		EventManager.OnShield -= OnShield;
		EventManager.OnShieldConsumed -= OnShieldConsumed;
		EventManager.OnRestart -= OnRestart;
	}

	/// <summary>
	/// The other player's name in the room.
	/// </summary>
	public static string GetOpponentName()
	{
		PhotonPlayer[] others = PhotonNetwork.otherPlayers;
		return others.Length > 0 ? others[0].NickName : "";
	}

	/// <summary>
	/// The local player's impulse, for the others' puppets of it.
	/// </summary>
	public static void AddRemoteForce(Vector3 force)
	{
		SendNet("AddForce", force);
	}

	private static void SendNet(string rpc, params object[] args)
	{
		GameObject net = GameObject.FindWithTag("PlrNetLocal");
		if (Active && net != null && PhotonNetwork.inRoom)
			net.GetComponent<PhotonView>().RPC(rpc, PhotonTargets.Others, args);
	}

	#region Matchmaking
	private void OnMatchmake(MatchmakeEventArgs e)
	{
		CurrAnte = Antes[e.AnteId];
		PhotonNetwork.playerName = SocialManager.GetUsername();
		if (PhotonNetwork.connected)
			OnConnectedToMaster();
		else
			PhotonNetwork.ConnectUsingSettings(Application.version);
	}

	/// <summary>
	/// One room per stake, so that only players of the same stake meet.
	/// </summary>
	public override void OnConnectedToMaster()
	{
		PhotonNetwork.JoinOrCreateRoom("Ante" + CurrAnte, new RoomOptions { MaxPlayers = 2 }, null);
	}

	/// <summary>
	/// Alone in the room, waits behind the matching overlay; else the match is made.
	/// </summary>
	public override void OnJoinedRoom()
	{
		if (PhotonNetwork.room.PlayerCount < 2)
			Instantiate(PfbMatchingMenu, GameObject.FindWithTag("MainCanvas").transform, false);
		else
			Matched();
	}

	public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		Matched();
	}

	/// <summary>
	/// Back on the matching overlay: stops waiting for an opponent.
	/// </summary>
	public void Leave()
	{
		PhotonNetwork.LeaveRoom();
		Destroy(GameObject.FindWithTag("MatchingMenu"));
	}

	/// <summary>
	/// Both stakes make the pot, which the matched card shows them going into before its master
	/// client starts the game.
	/// </summary>
	private void Matched()
	{
		CurrPot = CurrAnte * 2;
		Results.Clear();
		Card = Instantiate(PfbMatchedMenu);
		Card.AnimateAnte();
	}
	#endregion

	#region Match
	/// <summary>
	/// Sent by the master client to both players: the stake leaves the coins, the level's
	/// randomness takes the seed so that both run the same chunks, the mirror of the player
	/// carries its avatar and shield to the other, and the run starts.
	/// </summary>
	[PunRPC]
	public void StartGame(int seed)
	{
		Coins.Subtract(CurrAnte);
		Random.InitState(seed);
		bool shield = GameObject.FindWithTag("Player").GetComponent<PlayerShield>().ShieldActive;
		PhotonNetwork.Instantiate(RscPlayerNet, Vector3.zero, Quaternion.identity, 0, new object[] { Avatars.ActiveIdx, shield });
		Active = true;
		LogWrap.LogFormat(LogCat.Game, "Versus against {0}: seed {1}, pot {2}", GetOpponentName(), seed, CurrPot);
		GameObject.FindWithTag("MainCanvas").GetComponent<MainCanvas>().Play();
	}

	private void OnKnockout() { SendNet("SetRagdoll", true); }
	private void OnShield(ShieldEventArgs e) { SendNet("SetShield", e.Active); }
	private void OnShieldConsumed(ShieldConsumedEventArgs e) { SendNet("SetShield", false); }
	private void OnRestart() { Active = false; }

	/// <summary>
	/// A knocked out player's score goes to both.
	/// </summary>
	private void OnScore(ScoreEventArgs e)
	{
		if (Active && PhotonNetwork.inRoom)
			photonView.RPC("VsScore", PhotonTargets.AllViaServer, e.ScoreReal);
	}

	/// <summary>
	/// The player still running gets the timer; with both scores in, the higher wins and equal
	/// scores draw.
	/// </summary>
	[PunRPC]
	private void VsScore(float scoreReal, PhotonMessageInfo info)
	{
		Results.Add(new VsResult(info.sender.ID, scoreReal));
		if (Results.Count < 2)
		{
			if (info.sender != PhotonNetwork.player)
				EventManager.FireVsTimer();
			return;
		}
		VsResult a = Results[0], b = Results[1];
		End(a.ScoreReal == b.ScoreReal ? VsResult.DrawId : (a.ScoreReal > b.ScoreReal ? a : b).PlayerId);
	}

	/// <summary>
	/// The opponent leaving before the result; before the match starts, no match is played: the
	/// room is left and the matched card goes, back to the main menu.
	/// </summary>
	public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		if (Active)
			End(VsResult.DisconId);
		else
		{
			PhotonNetwork.LeaveRoom();
			Destroy(Card.gameObject);
		}
	}

	private void End(int winnerId)
	{
		LogWrap.LogFormat(LogCat.Game, "Versus result: winner {0}, pot {1}", winnerId, CurrPot);
		EventManager.FireVsResult(new VsResultEventArgs(winnerId, CurrPot));
		PhotonNetwork.LeaveRoom();
	}
	#endregion
}
