/*
 * Mirrors one player over Photon. The owned instance copies the scene's Player transform each
 * frame and streams its position. A remote instance builds the avatar model from the instantiation
 * data, eases toward the last position it received, and sets the running and grounded animator
 * flags. Ragdoll, force, shield and animation RPCs act only on non-owned instances, and they rely
 * on the arrays and references that Awake's remote branch fills in.
 */
using UnityEngine;

public class PlayerNet : Photon.MonoBehaviour
{
    Transform TfmLocal;
    GameObject ObjRemote;
    Animator AnmRemote;
    ObstaclesVs.PlayerMovement MovRemote;
    GameObject ShieldRemote;

    Vector3 PosTargetRemote;

    int HashGrounded, HashRunning;

    Rigidbody[] RbdRemote;
    Collider[] ColRemote;
    Rigidbody RbdRootRemote;

    void Awake()
    {
        HashGrounded = Animator.StringToHash("Grounded");
        HashRunning = Animator.StringToHash("Running");

        // The tag is changed before the search below, so this object never matches
        // FindWithTag("Player").
        name = photonView.isMine ? "PlayerNetLocal" : "PlayerNetRemote";
        tag = photonView.isMine ? "PlrNetLocal" : "PlrNetRemote";

        // Local player: find actual player
        if (photonView.isMine)
        {
            // An object tagged Player must exist when this spawns, or this lookup fails.
            TfmLocal = GameObject.FindWithTag("Player").transform;
        }
        // Remote player: instantiate and reference components
        else if (!photonView.isMine)
        {
            // Init data is current avatar index
            int idx = (int)photonView.instantiationData[0];
            idx = Avatars.ValidateIdx(idx);
            Crystal.LogWrap.Log(Crystal.LogCat.Game, "Remote avatar index is " + idx);

            GameObject prefab = Avatars.GetRscModel(idx);
            // The model is parented with zero offset and rotation, so it moves with this object.
            ObjRemote = Instantiate(prefab);
            ObjRemote.transform.SetParent(transform);
            ObjRemote.transform.localPosition = Vector3.zero;
            ObjRemote.transform.localRotation = Quaternion.identity;

            AnmRemote = ObjRemote.GetComponent<Animator>();
            AnmRemote.runtimeAnimatorController =
                Crystal.Util.LoadResourceRAC(ResourceNames.Get(Avatars.GetDefinition(idx).Controller));
            // With root motion off, animation does not move the model; its position comes only
            // from the network interpolation in Update.
            AnmRemote.applyRootMotion = false;

            ObjRemote.AddComponent<ObstaclesVs.PlayerAudio>();
            // FixedUpdate reads this component's IsRootMotion flag to decide whether the avatar
            // counts as grounded.
            MovRemote = ObjRemote.AddComponent<ObstaclesVs.PlayerMovement>();

            // Get children first
            RbdRemote = GetComponentsInChildren<Rigidbody>();
            // Collected after the model is instantiated, so the model's ragdoll parts are
            // included; this object's own components are included as well.
            ColRemote = GetComponentsInChildren<Collider>();

            // Find the ragdoll root by its tag
            Transform[] transforms = GetComponentsInChildren<Transform>();
            for (int i = 0; i < transforms.Length; ++i)
            {
                // If several transforms carry this tag, the last one found becomes the ragdoll
                // root.
                if (transforms[i].CompareTag("RagdollRoot"))
                {
                    transforms[i].tag = "Untagged";
                    RbdRootRemote = transforms[i].GetComponent<Rigidbody>();
                }
            }

            // Starts in animated mode: bodies kinematic, colliders off and animator on.
            SetRagdoll(false);

            // If Versus was already in progress when player joined
            bool shield = (bool)photonView.instantiationData[1];
            if (shield)
            {
                SetShield(true);
            }
        }
    }

    void Update()
    {
        if (photonView.isMine && TfmLocal != null)
        {
            transform.position = TfmLocal.position;
            transform.rotation = TfmLocal.rotation;
        }
        else if (!photonView.isMine && ObjRemote != null)
        {
            // Running when the target lies more than 0.1 ahead on +X. For example, target 5.3
            // against current 5.1 gives 0.2, so the running flag is set.
            bool running = PosTargetRemote.x - transform.position.x > 0.1f;
            AnmRemote.SetBool(HashRunning, running);

            // The blend factor is deltaTime × 2.7. At 60 fps that closes about 4.5% of the gap
            // each frame.
            transform.position = Vector3.Lerp(transform.position, PosTargetRemote,
                Time.deltaTime * 3f * 0.9f);
        }
    }

    void FixedUpdate()
    {
        if (!photonView.isMine && AnmRemote != null)
        {
            // The avatar reports not grounded while the root-motion flag on the remote movement
            // component is set.
            bool grounded = !MovRemote.IsRootMotion && PlayerMovement.GetGrounded(transform.position);
            AnmRemote.SetBool(HashGrounded, grounded);
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // We own this player: send the position to the others
        if (stream.isWriting)
        {
            // Exactly one Vector3 is written, matching the single ReceiveNext on the receiving
            // side.
            stream.SendNext(transform.position);
        }
        // Someone else's player: receive the position from the owner
        else
        {
            PosTargetRemote = (Vector3)stream.ReceiveNext();
        }
    }

    [PunRPC]
    public void SetRagdoll(bool enable)
    {
        if (!photonView.isMine)
        {
            // Switching to ragdoll turns off root motion, makes the bodies dynamic, enables the
            // colliders and stops the animator; disabling reverses these steps.
            if (enable)
            {
                AnmRemote.applyRootMotion = false;
            }

            for (int i = 0; i < RbdRemote.Length; ++i)
            {
                RbdRemote[i].isKinematic = !enable;
            }

            for (int i = 0; i < ColRemote.Length; ++i)
            {
                ColRemote[i].enabled = enable;
            }

            AnmRemote.enabled = !enable;
        }
    }

    [PunRPC]
    public void AddForce(Vector3 force)
    {
        // Applied as an impulse to the ragdoll root; nothing happens if no RagdollRoot tag was
        // found.
        if (!photonView.isMine && RbdRootRemote != null)
        {
            RbdRootRemote.AddForce(force, ForceMode.Impulse);
        }
    }

    [PunRPC]
    public void SetShield(bool enable)
    {
        if (!photonView.isMine)
        {
            // The null check stops a second shield from being spawned when one already exists.
            if (enable && ShieldRemote == null)
            {
                ShieldRemote = Instantiate(Vfx.PfbShield, transform.position, transform.rotation);
                ShieldRemote.transform.SetParent(transform);
            }
            else if (!enable && ShieldRemote != null)
            {
                Destroy(ShieldRemote);
            }
        }
    }

    [PunRPC]
    public void AnimSetInteger(int id, int value)
    {
        if (!photonView.isMine && AnmRemote != null)
        {
            AnmRemote.SetInteger(id, value);
        }
    }

    [PunRPC]
    public void AnimSetTrigger(int id)
    {
        if (!photonView.isMine && AnmRemote != null)
        {
            AnmRemote.SetTrigger(id);
        }
    }

    [PunRPC]
    public void AnimSetTriggerRoot(int id)
    {
        if (!photonView.isMine && AnmRemote != null)
        {
            // The root-motion flag is set before the trigger fires, so FixedUpdate reports the
            // avatar as not grounded from then on.
            MovRemote.SetRootMotion(1);
            AnmRemote.SetTrigger(id);
        }
    }
}
