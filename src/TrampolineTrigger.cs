/*
 * Bounces the player on collision. A standing player is made to jump, and a ragdolled player gets
 * an upward force that shrinks by a quarter on each bounce. Each counted bounce plays a sound and
 * a squash animation on the themed mesh. Start also adds idle sway to that mesh, and resetting the
 * trigger restores the full impulse.
 */
using Crystal;
using UnityEngine;

public class TrampolineTrigger : ReviveTrigger
{
  #region Const
  /// <summary>
  /// The check runs before the impulse shrinks. From the default 250, ragdoll forces go 187.5,
  /// 140.6, 105.5 and 79.1. Then 79.1 fails the check, which blocks standing jumps as well until a
  /// reset.
  /// </summary>
  private const float MinImpulse = 100;
  private const float MutexTime = .25f;
  #endregion

  #region Inspector
  [SerializeField]
  private AudioClip Clip;
  [SerializeField]
  private float JumpMult = 1;
  [SerializeField]
  private float Impulse = 250;
  [SerializeField]
  private float AnimTime = 1;
  [SerializeField]
  private Vector3 AnimScale = new Vector3(1.2f, 0.8f, 1.2f);
  [SerializeField]
  private TweenCurve Curve;
  [SerializeField]
  private TweenCurve IdleCurve;
  #endregion

  #region Field
  private PlayerMovement PlrMove;
  private PlayerRagdoll PlrRagdoll;
  private AudioSource AudioSrc;
  private PropScale ScaleAnim;
  private const string TrampMeshPrefix = "TrampMesh";
  private float LastCollision;
  private float InitialImpulse;
  #endregion

  #region Property
  #endregion

  #region Init
  protected override void Awake()
  {
    base.Awake();

    // setup:

    InitialImpulse = Impulse;

    AudioSrc = AudioWrap.AddSource(gameObject, AudioBank.Get.GrpObstacle, 2f, 5f, 1f, 1f, 1f);
  }

  /// <summary>
  /// ScaleAnim is created here. If a collision reaches Bounce before Start has run, ScaleAnim.Play
  /// would be called on null.
  /// </summary>
  private void Start()
  {
    // animate weird gangly arms:

    GameObject mesh = GetComponent<ThemedAsset>().ThemedMesh;

    ScaleAnim = mesh.AddComponent<PropScale>();
    ScaleAnim.Set(Curve, AnimTime, false, AnimScale);

    PropTranslate idleMove = mesh.AddComponent<PropTranslate>();
    // Random periods (4 to 6 s for the drop, 7 to 13 s for the tilt) and random amplitudes give
    // each instance its own idle motion.
    idleMove.Set(IdleCurve, Random.Range(4f, 6f), true, new Vector3(0, Random.Range(-.1f, -.2f), 0));

    PropRotateCurve idleRotate = mesh.AddComponent<PropRotateCurve>();
    idleRotate.Set(IdleCurve, Random.Range(7f, 13f), true, new Vector3(Random.Range(1f, 3f), 0, 0));
  }
  #endregion

  #region Destroy
  #endregion

  #region Input
  #endregion

  #region Event
  private void OnCollisionEnter(Collision c)
  {
    Bounce(c);
  }
  #endregion

  #region Method
  private void Bounce(Collision collision)
  {
    // The player layer is checked instead of a tag; MutexTime stops one landing from bouncing twice within
    // a quarter second.
    if (!IsConsumed && collision.gameObject.layer == (int)LayerIds.Player && Time.time > LastCollision + MutexTime && Impulse > MinImpulse) {
      IncrementTrigger();

      LastCollision = Time.time;

      // The player components are cached from the first collider that bounces. PlayerRagdoll is
      // looked up on that collider's root object, not on the collider itself.
      if (PlrMove == null)
        PlrMove = collision.gameObject.GetComponent<PlayerMovement>();

      if (PlrRagdoll == null)
        PlrRagdoll = collision.transform.root.GetComponent<PlayerRagdoll>();

      AudioWrap.Play(AudCat.Sfx, AudioSrc, Clip);
      ScaleAnim.Play(1);

      if (PlrRagdoll.IsRagdolled) {
        // The impulse shrinks before it is applied, so even the first ragdoll bounce uses 75% of
        // the stored value.
        Impulse *= .75f;
        PlrRagdoll.AddForce(Vector3.up * Impulse);
      }
      else {
        PlrMove.Jump(JumpMult);
      }
    }
  }

  protected override void ResetTrigger()
  {
    base.ResetTrigger();
    // The impulse is restored here because ragdoll bounces lower it permanently, and the trigger
    // count is cleared by the base class.
    Impulse = InitialImpulse;
  }

  #endregion

  #region Coroutine
  #endregion
}
