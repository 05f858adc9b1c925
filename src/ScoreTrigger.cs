/*
 * Each counted entry by a Player-tagged collider starts a firework. A trail prefab moves along a
 * curved path for one second. Then a burst prefab spawns at the end point and plays its sound, and
 * the trail attaches to the burst.
 */
using Crystal;
using System.Collections;
using UnityEngine;

public class ScoreTrigger : ReviveTrigger
{
  #region Inspector
  [SerializeField]
  private Transform TfmVfx;
  #endregion

  #region Init
  protected override void Awake()
  {
    base.Awake();
  }
  #endregion

  #region Trigger
  protected override void OnTrigger(Collider c)
  {
    if (!IsConsumed && c.tag == "Player") {
      IncrementTrigger();
      StartCoroutine(FireworkSingle());
    }
  }
  #endregion

  #region Effect
  private IEnumerator FireworkSingle()
  {
    // trail:

    Vector3 trailStart = transform.position + new Vector3(0, 0, 1.5f);
    // Both points are offsets from the trigger's position: the start is 1.5 along z, and the end
    // is 3 along x and 2.25 up.
    Vector3 trailEnd = transform.position + new Vector3(3f, 2.25f, 0);

    GameObject trail = Instantiate(Vfx.PfbFireworkTrail, trailStart, Quaternion.identity);
    ParticleSystem trailPs = trail.GetComponent<ParticleSystem>();

    float elapsed = 0;
    float trailTime = 1f;
    while (elapsed < trailTime) {
      // Slerp bends the path. Inside the loop elapsed/trailTime stays below 1, so the trail never
      // quite reaches trailEnd here.
      trail.transform.position = Vector3.Slerp(trailStart, trailEnd, elapsed / trailTime);

      yield return null;
      elapsed += Time.deltaTime;
    }

    // firework:

    GameObject firework = Instantiate(Vfx.PfbFireworkSingle, trailEnd, Quaternion.identity);
    firework.GetComponent<AudioNode>().Play();

    // Parenting and then zeroing the local position puts the trail exactly on the burst. Stop ends
    // emission, but particles already emitted stay alive.
    trail.transform.SetParent(firework.transform);
    trail.transform.localPosition = Vector3.zero;
    trailPs.Stop();
  }
  #endregion
}
