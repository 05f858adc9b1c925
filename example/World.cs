/*
 * Registers a factory for each world resource path the game loads and holds the builders behind
 * those factories. Every factory goes through Resource, which builds its prefab on the first
 * request and returns that same object afterwards. Chunks share one layout along x: a 24-long
 * floor from 0, an endpoint at its end, a revive trigger, a load trigger and coins, plus the
 * triggers, props and spawn points of their kind. Small helpers fix collider sizes for the floor,
 * triggers and spawn points, and movement curves all use the one shared ease-in-out Curve.
 */
using System;
using Crystal;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The world's prefabs: the player, the starting area, the level's chunks with their triggers,
    /// obstacles, pickups, effects and avatar models, registered under the Resources paths the game loads.
    /// </summary>
    public static class World
    {
        public const float ChunkLength = 24f;
        static TweenCurve curve;

        /// <summary>
        /// Made on first use and kept, so pickups, the trampoline and the ball all share one
        /// ease-in-out curve from 0 to 1.
        /// </summary>
        public static TweenCurve Curve
        {
            get
            {
                if (curve == null)
                {
                    curve = ScriptableObject.CreateInstance<TweenCurve>();
                    curve.Curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
                }
                return curve;
            }
        }

        public static void Register()
        {
            // Each foreach iteration has its own loop variable, so every lambda builds the chunk,
            // pickup or effect it was registered for.
            foreach (ChunkRsc c in new[] { ChunkRsc.Flat, ChunkRsc.Hurdles, ChunkRsc.Bounce, ChunkRsc.Party, ChunkRsc.ChallengeStart, ChunkRsc.ChallengeGoal })
                Resource(ResourceNames.Get(c), () => Chunk(c));
            Resource("Obstacles/Crate", () => Obstacle(ObstacleRsc.Crate));
            foreach (PickupRsc p in new[] { PickupRsc.Coin, PickupRsc.MegaCoin, PickupRsc.Shield })
            {
                Resource(ResourceNames.Get(p), () => Pickup(p));
                Resource(ResourceNames.Get(p) + ThemeRsc.Default, () => Mesh(p.ToString()));
            }
            foreach (PropRsc p in new[] { PropRsc.Tree, PropRsc.Ball, PropRsc.Trampoline })
                Resource(ResourceNames.Get(p) + ThemeRsc.Default, () => Mesh(p.ToString()));
            // The first four effects are one-shots; the next three loop.
            foreach (string v in new[] { "BigBallHit", "Confetti", "FireCalm", "FireworkSingle" })
                Resource("Vfx/" + v, () => Effect(v, true));
            foreach (string v in new[] { "FireworkTrail", "Dizzy", "Shield" })
                Resource("Vfx/" + v, () => Effect(v, false));
            // Every value of AvatarRsc and ControllerRsc gets a path, so a new enum value is
            // registered with no change here.
            foreach (AvatarRsc a in Enum.GetValues(typeof(AvatarRsc)))
                Resource(ResourceNames.GetModel(a), () => AvatarModel(a.ToString()));
            foreach (ControllerRsc c in Enum.GetValues(typeof(ControllerRsc)))
                Resource(ResourceNames.Get(c), () => new RuntimeAnimatorController { name = c.ToString() });
        }

        static void Resource(string path, Func<UnityEngine.Object> make)
        {
            UnityEngine.Object made = null;
            // made starts null, so the first call runs make and stores the result, and later calls
            // return the stored object without building another. Each Resource call has its own
            // captured made.
            Engine.RegisterResource(path, () => made ?? (made = make()));
        }

        /// <summary>The player: a body on layer 10, with a ragdoll rig, its controls, sounds and shield.</summary>
        public static GameObject Player()
        {
            return Prefab("Player", go =>
            {
                go.tag = "Player";
                go.layer = 10;
                go.Add<Rigidbody>();
                // A box 1.8 high centred at 0.9 has its bottom at the player's feet, y 0.
                go.Add<BoxCollider>("size", new Vector3(0.6f, 1.8f, 0.6f), "center", new Vector3(0f, 0.9f, 0f));
                go.Add<Animator>();
                GameObject hub = Go(PlayerRagdoll.BoneRoot, go.transform).At(0f, 1f);
                // The ragdoll bones are kinematic, so physics does not move them.
                hub.Add<Rigidbody>("isKinematic", true);
                hub.Add<BoxCollider>("size", new Vector3(0.4f, 0.6f, 0.4f));
                GameObject head = Go(PlayerRagdoll.BoneHead, hub.transform).At(0f, 0.5f);
                head.Add<Rigidbody>("isKinematic", true);
                head.Add<SphereCollider>("radius", 0.2f);
                go.Add<PlayerAudio>();
                go.Add<PlayerMovement>();
                go.Add<PlayerControl>();
                go.Add<PlayerShield>();
                go.Add<PlayerRagdoll>();
            }, ui: false);
        }

        /// <summary>The ground the run starts on, ending where the first chunk goes.</summary>
        public static GameObject StartingArea()
        {
            return Prefab("StartingArea", go =>
            {
                go.tag = "StartingArea";
                // From -8 with length 20, the floor spans x -8 to 12, which is where the endpoint
                // sits, so the first chunk starts at the floor's end.
                Floor(go.transform, -8f, 20f);
                go.Add<Chunk>("Endpoint", Go("Endpoint", go.transform).At(12f, 0f).transform);
                Go("Tree", go.transform).At(2f, 0f, 3f).Add<Prop>("RscMesh", PropRsc.Tree);
                // The intro's camera comes with the starting area; its animated rig plays as the run begins.
                GameObject anim = Go("IntroAnim", go.transform).At(-3f, 2f, -6f);
                anim.transform.localRotation = Quaternion.Euler(10f, 90f, 0f);
                GameObject intro = MainScene.Camera("IntroCamera", null, false);
                // Passing false keeps the camera's local position and rotation values as they
                // become relative to the starting area.
                intro.transform.SetParent(go.transform, false);
                intro.Add<IntroCamera>("Anim", anim.Add<Animation>("length", 2f));
            }, ui: false);
        }

        static void Floor(Transform parent, float from, float length)
        {
            GameObject floor = Go("Floor", parent, layer: (int)LayerIds.Terrain);
            // The box is centred half its length along x past from, and its 1-high centre at -0.5
            // puts its top at y 0. For a chunk, from 0 and length 24 give centre 12 and a span of
            // 0 to 24.
            floor.Add<BoxCollider>("center", new Vector3(from + length / 2f, -0.5f, 0f), "size", new Vector3(length, 1f, 6f));
        }

        static T Trig<T>(Transform parent, string name, float x, float y = 1.5f, float width = 1f) where T : Trigger
        {
            GameObject go = Go(name, parent).At(x, y);
            // With the default y of 1.5, the 3-high box reaches from the floor top at 0 up to 3,
            // and its depth of 6 matches the floor's.
            go.Add<BoxCollider>("isTrigger", true, "size", new Vector3(width, 3f, 6f));
            return go.Add<T>();
        }

        static AudioNode Sound(Transform parent, string clip)
        {
            GameObject go = Go("Aud" + clip, parent);
            go.Add<AudioSource>("clip", Clip(clip), "playOnAwake", false);
            // Neither the source nor the node plays by itself on start.
            return go.Add<AudioNode>("Cat", AudCat.Sfx, "PlayOnStart", false);
        }

        static Transform[] Points(Transform parent, params float[] xs)
        {
            // Each x gives a Vfx point 2 above the floor, so Points(t, 4f, 5f, 6f, 7f) gives four
            // points.
            return Array.ConvertAll(xs, x => Go("Vfx", parent).At(x, 2f).transform);
        }

        static T Spawn<T>(Transform parent, string name, float x, float y, float width, object rsc, int min, int max, SpawnAmt amt = SpawnAmt.Random_Low) where T : SpawnPoint
        {
            GameObject go = Go(name, parent).At(x, y);
            // A positive width gives a box along x only, the stretch the spawns spread over; width
            // 0 leaves a single point with no collider.
            if (width > 0f) go.Add<BoxCollider>("size", new Vector3(width, 0f, 0f));
            // Every spawn point activates on load, picks its count between min and max by amt, and
            // spaces evenly along x only.
            return go.Add<T>("Rsc", rsc, "ActivateOnLoad", true, "NumMin", min, "NumMax", max, "NumMethod", amt, "EvenSpacing", new Bool3(true, false, false));
        }

        /// <summary>
        /// A chunk 24 long: its floor and endpoint, a revive position near its start and the load
        /// trigger asking for the next chunk, with the triggers, pickups and obstacles of its kind.
        /// </summary>
        public static GameObject Chunk(ChunkRsc rsc)
        {
            return Prefab(rsc.ToString(), go =>
            {
                Transform t = go.transform;
                Floor(t, 0f, ChunkLength);
                go.Add<Chunk>("Endpoint", Go("Endpoint", t).At(ChunkLength, 0f).transform);
                Trig<RevivePosTrigger>(t, "RevivePos", 1f);
                // Every chunk kind has the revive position at x 1, the load trigger at 10, and
                // three to five coins over a 4-wide stretch centred at 5.
                Trig<LoadTrigger>(t, "Load", 10f);
                Spawn<SpawnPickup>(t, "SPCoins", 5f, 0.5f, 4f, PickupRsc.Coin, 3, 5);
                switch (rsc)
                {
                    case ChunkRsc.Flat:
                        Trig<ZoomTrigger>(t, "Zoom", 12f).Set("AddOffset", new Vector3(0f, 2f, -2f), "AddLookAt", new Vector3(1f, 0f, 0f));
                        Trig<PlayerTrigger>(t, "Uneasy", 15f).Set("PlrAction", PlayerAction.IdleUneasy);
                        Spawn<SpawnPickup>(t, "SPShield", 16f, 0.5f, 0.1f, PickupRsc.Shield, 0, 1, SpawnAmt.Random_High);
                        // The jump trigger spans 20.1 to 21.1, and the 1-wide crate at 22 starts
                        // at 21.5, so the trigger ends 0.4 before it.
                        Trig<JumpTrigger>(t, "Jump", 20.6f);
                        Spawn<SpawnObstacle>(t, "SPCrate", 22f, 0f, 0f, ObstacleRsc.Crate, 1, 1);
                        break;
                    case ChunkRsc.Hurdles:
                        // The jump trigger spans 14 to 15, half a unit before the crate's near
                        // face at 15.5.
                        Trig<JumpTrigger>(t, "Jump", 14.5f);
                        // This crate is placed again every 30-40 s from when the chunk is laid: a revive
                        // clears it and a shield knocks it away until then. Laid as the second chunk at a
                        // run's start, it is reached in about 20 s, so it is passed before a second one
                        // can join it at its place.
                        Spawn<SpawnObstacle>(t, "SPCrate", 16f, 0f, 0f, ObstacleRsc.Crate, 1, 1).Set("RespawnMin", 30f, "RespawnMax", 40f);
                        // The mega coin sits 2.2 up, over the crate.
                        Spawn<SpawnPickup>(t, "SPMegaCoin", 16f, 2.2f, 0f, PickupRsc.MegaCoin, 1, 1);
                        break;
                    case ChunkRsc.Bounce:
                        Trig<PlayerTrigger>(t, "Sidestep", 3f).Set("PlrAction", PlayerAction.Sidestep);
                        GameObject tramp = Go("Trampoline", t).At(12f, 0f);
                        // The trampoline's box is 0.04 high with its centre at 0.02, so it lies
                        // flat on the floor from y 0 to 0.04.
                        tramp.Add<BoxCollider>("center", new Vector3(0f, 0.02f, 0f), "size", new Vector3(2f, 0.04f, 4f));
                        tramp.Add<Prop>("RscMesh", PropRsc.Trampoline);
                        tramp.Add<TrampolineTrigger>("Clip", Clip("Boing"), "JumpMult", 1.3f, "Curve", Curve, "IdleCurve", Curve, "TriggerLimit", 0);
                        GameObject ball = Go("BigBall", t).At(15.2f, 1f);
                        // Placed 1 up with radius 1, the ball rests on the floor.
                        ball.Add<SphereCollider>("radius", 1f);
                        ball.Add<Prop>("RscMesh", PropRsc.Ball);
                        ball.Add<BigBallTrigger>("Clip", Clip("BallHit"), "Curve", Curve, "TriggerLimit", 0);
                        Trig<PlayerTrigger>(t, "Run", 23f).Set("PlrAction", PlayerAction.Run);
                        break;
                    case ChunkRsc.Party:
                        Trig<ConfettiTrigger>(t, "Confetti", 4f).Set("AudVfx", Sound(t, "Confetti"), "TfmVfx", Points(t, 4f, 5f, 6f, 7f));
                        Trig<ScoreTrigger>(t, "Score", 8f).Set("TfmVfx", Points(t, 9f)[0]);
                        Trig<SpinCycleTrigger>(t, "SpinCycle", 12f);
                        Trig<PlayerTrigger>(t, "Cheer", 14f).Set("PlrAction", PlayerAction.Cheer);
                        Trig<GoalTrigger>(t, "Goal", 16f).Set("AudVfx", Sound(t, "Goal"), "TfmVfx", Points(t, 16f, 17f));
                        go.Add<Celebration>();
                        // The crate at 22.5 spans 22 to 23, ending 1 before the chunk's end at 24.
                        Spawn<SpawnObstacle>(t, "SPCrate", 22.5f, 0f, 0f, ObstacleRsc.Crate, 1, 1);
                        break;
                    case ChunkRsc.ChallengeStart:
                        // The challenge start and the cheer sit on the same object and share its
                        // trigger box.
                        Trig<ChallengeTrigger>(t, "ChStart", 2f).Set("Type", Chal.Start).gameObject.Add<PlayerTrigger>("PlrAction", PlayerAction.Cheer);
                        break;
                    case ChunkRsc.ChallengeGoal:
                        Trig<ChallengeTrigger>(t, "ChComplete", 20f).Set("Type", Chal.Complete);
                        break;
                }
            }, ui: false);
        }

        static GameObject Obstacle(ObstacleRsc rsc)
        {
            return Prefab(rsc.ToString(), go =>
            {
                go.layer = (int)LayerIds.Obstacle;
                // The unit box is centred 0.5 up, so the crate sits on the floor from y 0 to 1.
                go.Add<BoxCollider>("center", new Vector3(0f, 0.5f, 0f), "size", Vector3.one);
                go.Add<Obstacle>("Rsc", rsc);
            }, ui: false);
        }

        static GameObject Pickup(PickupRsc rsc)
        {
            return Prefab(rsc.ToString(), go =>
            {
                go.Add<SphereCollider>("isTrigger", true, "radius", 0.5f);
                // The +1 text prefab is built with its pickup, so Resource's caching makes one per
                // pickup kind, each with its own Collect effect.
                GameObject text = Prefab(rsc + "Text", x =>
                {
                    x.Add<Text>();
                    if (rsc == PickupRsc.MegaCoin) x.Add<MegaCoinText>();
                    else x.Add<Text3d>().Set("+1");
                }, ui: false);
                go.Add<Pickup>("RscMesh", rsc, "IdleRot", new Vector3(0f, 90f, 0f), "CollectRot", new Vector3(0f, 720f, 0f),
                    "CollectTrans", new Vector3(0f, 1f, 0f), "CollectCurve", Curve, "CollectTime", 0.3f,
                    "CollectVfx", Effect("Collect", true).GetComponent<ParticleSystem>(), "CollectText", text.GetComponent<Text3d>());
            }, ui: false);
        }

        static GameObject Mesh(string name)
        {
            return Prefab(name + "Mesh", go => go.Add<MeshRenderer>(), ui: false);
        }

        /// <summary>A blank effect: a particle system, gone when it ends if it is a one-shot.</summary>
        static GameObject Effect(string name, bool oneshot)
        {
            return Prefab(name, go =>
            {
                // loop is the inverse of oneshot.
                go.Add<ParticleSystem>("loop", !oneshot);
                if (oneshot) go.Add<ParticleOneshot>();
                // FireworkSingle is the only effect that carries a sound, and that sound does not
                // play on start.
                if (name == "FireworkSingle")
                {
                    go.Add<AudioSource>("clip", Clip("Firework"), "playOnAwake", false);
                    go.Add<AudioNode>("Cat", AudCat.Sfx, "PlayOnStart", false);
                }
            }, ui: false);
        }

        /// <summary>An avatar's model: animated, skinned, with a ragdoll root.</summary>
        static GameObject AvatarModel(string name)
        {
            return Prefab(name, go =>
            {
                go.Add<Animator>();
                Go("Body", go.transform).Add<SkinnedMeshRenderer>();
                GameObject hub = Go("Hub", go.transform, "RagdollRoot").At(0f, 1f);
                hub.Add<Rigidbody>("isKinematic", true);
                // The hub matches the player's ragdoll root: kinematic, 0.4 by 0.6 by 0.4, and 1
                // above the origin.
                hub.Add<BoxCollider>("size", new Vector3(0.4f, 0.6f, 0.4f));
            }, ui: false);
        }
    }
}
