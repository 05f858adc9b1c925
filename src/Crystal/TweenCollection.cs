using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Crystal
{
/// <summary>
/// The tweens of one UI element in three groups: in, out and loop. OutEvent fires once the outs
/// have finished.
/// </summary>
public class TweenCollection : MonoBehaviour
{
	[SerializeField] private TweenAlpha InAlpha;
	[SerializeField] private TweenColor InColor;
	[SerializeField] private TweenPos InPos;
	[SerializeField] private TweenRot InRot;
	[SerializeField] private TweenScale InScale;
	[SerializeField] private TweenAlpha OutAlpha;
	[SerializeField] private TweenColor OutColor;
	[SerializeField] private TweenPos OutPos;
	[SerializeField] private TweenRot OutRot;
	[SerializeField] private TweenScale OutScale;
	[SerializeField] private TweenAlpha LoopAlpha;
	[SerializeField] private TweenColor LoopColor;
	[SerializeField] private TweenPos LoopPos;
	[SerializeField] private TweenRot LoopRot;
	[SerializeField] private TweenScale LoopScale;
	[SerializeField] private int LoopLimit;
	/// <summary>
	/// The ins play when the element appears.
	/// </summary>
	[SerializeField] private bool InOnStart = true;
	/// <summary>
	/// The outs follow as soon as the ins end.
	/// </summary>
	[SerializeField] private bool OutAfterIn;

	public UnityEvent OutEvent = new UnityEvent();

	private List<Tween> Ins;
	private List<Tween> Outs;
	private List<Tween> Loops;
	/// <summary>
	/// The running ins or outs, with the wait for the outs' end; then the running loops.
	/// </summary>
	private List<Coroutine> Showing = new List<Coroutine>();
	private List<Coroutine> Looping = new List<Coroutine>();

	private void Awake()
	{
		RectTransform rectTfm = transform as RectTransform;
		Ins = Group(rectTfm, false, InAlpha, InColor, InPos, InRot, InScale);
		Outs = Group(rectTfm, false, OutAlpha, OutColor, OutPos, OutRot, OutScale);
		Loops = Group(rectTfm, true, LoopAlpha, LoopColor, LoopPos, LoopRot, LoopScale);
	}

	private List<Tween> Group(RectTransform rectTfm, bool loop, params Tween[] tweens)
	{
		List<Tween> group = new List<Tween>();
		foreach (Tween t in tweens)
		{
			if (t != null && t.IsEnabled)
			{
				t.Init(rectTfm, loop, LoopLimit);
				group.Add(t);
			}
		}
		return group;
	}

	private void Start()
	{
		if (InOnStart)
			RunTweenIns();
	}

	/// <summary>
	/// Stops the ins or outs running, then plays the ins.
	/// </summary>
	public void RunTweenIns()
	{
		Stop(Showing);
		Run(Ins, Showing);
		if (OutAfterIn)
			Showing.Add(StartCoroutine(OutsAfter(GetMaxInTime())));
	}

	/// <summary>
	/// Stops the ins or outs running, then plays the outs; OutEvent fires once they have all ended.
	/// </summary>
	public void RunTweenOuts()
	{
		Stop(Showing);
		Run(Outs, Showing);
		Showing.Add(StartCoroutine(FireOutEvent(Showing.ToArray())));
	}

	public void RunTweenLoops()
	{
		StopTweenLoops();
		Run(Loops, Looping);
	}

	public void StopTweenLoops()
	{
		Stop(Looping);
		foreach (Tween t in Loops)
			t.Stop();
	}

	/// <summary>
	/// The longest total time of the ins; zero without any.
	/// </summary>
	public float GetMaxInTime()
	{
		float max = 0f;
		foreach (Tween t in Ins)
			max = Mathf.Max(max, t.TotalTime);
		return max;
	}

	private void Run(List<Tween> group, List<Coroutine> running)
	{
		foreach (Tween t in group)
		{
			t.SnapToFrom();
			running.Add(StartCoroutine(t.Run()));
		}
	}

	private void Stop(List<Coroutine> running)
	{
		foreach (Coroutine c in running)
			StopCoroutine(c);
		running.Clear();
	}

	private IEnumerator OutsAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		RunTweenOuts();
	}

	private IEnumerator FireOutEvent(Coroutine[] outs)
	{
		foreach (Coroutine c in outs)
			yield return c;
		OutEvent.Invoke();
	}
}
}
