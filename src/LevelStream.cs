using System.Collections;
using System.Collections.Generic;
using Crystal;
using UnityEngine;

/// <summary>
/// Lays the level's chunks end to end from the starting area: the first ones when a run starts,
/// then one per chunk request at the last endpoint of that stream, the challenge's own when the
/// request overrides it, otherwise one drawn by difficulty. Chunks far behind are removed, and a
/// restart clears the level.
/// </summary>
public class LevelStream : MonoBehaviour
{
	[SerializeField] private int FirstChunks = 2;
	[SerializeField] private float KeepBehind = 40f;

	private readonly List<Chunk> Chunks = new List<Chunk>();
	private readonly Dictionary<int, Transform> Ends = new Dictionary<int, Transform>();

	/// <summary>
	/// Weights of the drawn chunks, by difficulty.
	/// </summary>
	private static readonly ChunkRsc[] Drawn = { ChunkRsc.Flat, ChunkRsc.Hurdles, ChunkRsc.Bounce, ChunkRsc.Party };
	private static readonly float[][] Weights = { new[] { 3f, 2f, 1f, 1f }, new[] { 1f, 3f, 2f, 1f }, new[] { 1f, 3f, 3f, 2f } };

	private void OnEnable()
	{
		EventManager.OnPlay += OnPlay;
		EventManager.OnChunk += OnChunk;
		EventManager.OnRestart += OnRestart;
	}

	private void OnDisable()
	{
		EventManager.OnPlay -= OnPlay;
		EventManager.OnChunk -= OnChunk;
		EventManager.OnRestart -= OnRestart;
	}

	private void OnPlay()
	{
		StartCoroutine(LayFirst());
	}

	/// <summary>
	/// The starting area is laid on the same event, so this waits a frame for it.
	/// </summary>
	private IEnumerator LayFirst()
	{
		yield return null;
		ResourceNames.Preload(Avatars.GetActiveDefinition().Theme);
		Ends.Clear();
		for (int i = 0; i < FirstChunks; i++)
			Lay(new ChunkEventArgs(0));
	}

	private void OnChunk(ChunkEventArgs e)
	{
		Lay(e);
		RemoveBehind();
	}

	private void Lay(ChunkEventArgs e)
	{
		Transform end;
		if (!Ends.TryGetValue(e.StreamId, out end))
			end = GameObject.FindWithTag("StartingArea").GetComponent<Chunk>().Endpoint;
		ChunkRsc rsc = e.Override ? e.Chunk : Draw();
		if (!ResourceNames.IsValid(rsc, gameObject))
			return;
		GameObject go = Instantiate(Util.LoadResourceGO(ResourceNames.Get(rsc)), end.position, Quaternion.identity, transform);
		Chunk chunk = go.GetComponent<Chunk>();
		Chunks.Add(chunk);
		Ends[e.StreamId] = chunk.Endpoint;
		LogWrap.LogFormat(LogCat.Game, "Laid chunk {0} at {1}", rsc, end.position.x);
	}

	private ChunkRsc Draw()
	{
		WRand<ChunkRsc> rand = new WRand<ChunkRsc>();
		float[] weights = Weights[(int)Difficulty.Curr];
		for (int i = 0; i < Drawn.Length; i++)
			rand.Add(Drawn[i], weights[i]);
		return rand.GetRand();
	}

	private void RemoveBehind()
	{
		float x = GameObject.FindWithTag("Player").transform.position.x - KeepBehind;
		foreach (Chunk c in Chunks.FindAll(c => c.Endpoint.position.x < x))
		{
			Chunks.Remove(c);
			Destroy(c.gameObject);
		}
	}

	private void OnRestart()
	{
		foreach (Chunk c in Chunks)
			Destroy(c.gameObject);
		Chunks.Clear();
		Ends.Clear();
		ResourceNames.Unload();
	}
}
