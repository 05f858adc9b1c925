/*
 * Holds per-avatar sound settings as an asset: one pitch, a volume per sound category and arrays
 * of clips. The Inspector limits pitch to -3..3 and each volume to 0..1.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AvatarAudio", menuName = "Obstacles/Avatar Audio")]
public class AvatarAudio : ScriptableObject
{
  [Range(-3f, 3f)]
  public float Pitch = 1;
  [Range(0f, 1f)]
  public float HitsVol = 1;
  [Range(0f, 1f)]
  public float JumpsVol = 1;
  [Range(0f, 1f)]
  public float KnockoutsVol = 1;
  [Range(0f, 1f)]
  public float ShieldVol = 1;
  [Range(0f, 1f)]
  public float StepsVol = 1;
  [Range(0f, 1f)]
  public float VictoriesVol = 1;

  public AudioClip[] Hits;
  public AudioClip[] Jumps;
  public AudioClip[] Knockouts;
  public bool StepsSequential;
  public AudioClip[] Steps;
  public AudioClip[] Victories;
}
