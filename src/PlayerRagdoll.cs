/*
 * Switches the player between the animated movement body and a physics ragdoll built from its
 * child bodies. Awake collects the ragdoll bodies and colliders apart from the movement ones,
 * locates the root and head bones, attaches impact handlers to each ragdoll body and starts
 * deactivated. A knockout event activates the ragdoll and Deactivate restores normal movement.
 * Forces and torques go to the root bone, and forces are also passed on to Versus when it is
 * active.
 */
using Crystal;
using System.Collections.Generic;
using UnityEngine;

public class PlayerRagdoll : MonoBehaviour
{
    public bool IsRagdolled { get; private set; }

    Rigidbody MoveRbody;
    Collider MoveCol;

    List<Rigidbody> RagdollRbody;
    List<Collider> RagdollCol;
    Rigidbody RootRbody;

    public const string BoneRoot = "Robo01Hub001";
    public const string BoneHead = "Robo01Head";

    Transform TfmHead;

    GameObject VfxDizzy;

    Animator Anim;

    void Awake()
    {
        MoveRbody = GetComponent<Rigidbody>();
        MoveCol = GetComponent<Collider>();

        // Ragdoll rigidbody/collider aggregation
        RagdollRbody = new List<Rigidbody>(GetComponentsInChildren<Rigidbody>());
        // GetComponentsInChildren also returns this object's own components, so removing the
        // movement body and collider leaves only ragdoll parts.
        RagdollRbody.Remove(MoveRbody);
        RagdollCol = new List<Collider>(GetComponentsInChildren<Collider>());
        RagdollCol.Remove(MoveCol);

        // Ragdoll root and collider parts
        RootRbody = transform.Find(BoneRoot).GetComponent<Rigidbody>();
        TfmHead = Util.FindChild(BoneHead, RootRbody.transform);
        // Configure needs RagdollRbody filled in, so it runs after the collection above.
        Configure();

        Anim = GetComponent<Animator>();

        // Anim is assigned first because Enable uses it.
        Deactivate();
    }

    void OnEnable()
    {
        // The knockout subscription lasts only while the component is enabled.
        EventManager.OnKnockout += Activate;
    }

    void OnDisable()
    {
        EventManager.OnKnockout -= Activate;
    }

    void Activate()
    {
        Enable(true);
    }

    public void Deactivate()
    {
        Enable(false);
    }

    void Enable(bool enable)
    {
        // An empty rig is logged, but the switch still goes ahead.
        if (enable && RagdollRbody.Count == 0)
        {
            LogWrap.LogError("No ragdoll rig found on player " + name);
        }

        // While the ragdoll is active, the movement body stops colliding and stops falling, and
        // its collider is turned off.
        MoveRbody.detectCollisions = !enable;
        MoveRbody.useGravity = !enable;
        MoveCol.enabled = !enable;

        if (enable)
        {
            // Clearing the movement body's velocity keeps it from drifting while the ragdoll takes
            // over.
            MoveRbody.velocity = Vector3.zero;
            MoveRbody.angularVelocity = Vector3.zero;

            Anim.applyRootMotion = false;
        }

        for (int i = 0; i < RagdollRbody.Count; ++i)
        {
            RagdollRbody[i].isKinematic = !enable;
        }

        for (int i = 0; i < RagdollCol.Count; ++i)
        {
            RagdollCol[i].enabled = enable;
        }

        SetDizzy(enable);

        Anim.enabled = !enable;

        IsRagdolled = enable;
    }

    void SetDizzy(bool enable)
    {
        if (enable)
        {
            // Each activation spawns a new dizzy effect on the head, offset 0.4 along local −X and
            // turned 90° around Y.
            VfxDizzy = GameObject.Instantiate(Vfx.PfbDizzy);
            VfxDizzy.transform.SetParent(TfmHead);
            VfxDizzy.transform.localPosition = new Vector3(-0.4f, 0f, 0f);
            VfxDizzy.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        }
        else
        {
            GameObject.Destroy(VfxDizzy);
        }
    }

    void Configure()
    {
        PlayerAudio plrAudio = GetComponent<PlayerAudio>();

        for (int i = 0; i < RagdollRbody.Count; ++i)
        {
            Rigidbody rbody = RagdollRbody[i];

            rbody.drag = 1.5f;

            // Each ragdoll body gets a PlayerPart linked to this player's PlayerAudio.
            PlayerPart part = rbody.gameObject.AddComponent<PlayerPart>();
            part.SetAudio(plrAudio);
        }
    }

    public void AddForce(Vector3 force)
    {
        // Applied as an impulse on the root bone, then also sent to Versus while a versus match is
        // active.
        RootRbody.AddForce(force, ForceMode.Impulse);
        if (Versus.Active)
        {
            Versus.AddRemoteForce(force);
        }
    }

    public void AddTorque(Vector3 torque)
    {
        // The angular velocity cap is set to the largest torque component's size, whatever its sign.
        RootRbody.maxAngularVelocity = Mathf.Max(Mathf.Abs(torque.x), Mathf.Abs(torque.y), Mathf.Abs(torque.z));
        // Example: a torque of (3, −8, 2) sets the cap to 8 before the torque is applied in Force
        // mode.
        RootRbody.AddTorque(torque, ForceMode.Force);
    }

    public Transform GetRagdollRoot()
    {
        return RootRbody.transform;
    }
}
