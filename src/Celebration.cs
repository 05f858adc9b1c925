/*
 * Builds celebration pieces around the chunk's endpoint on Awake. These are a trigger that fires
 * the cheer-fireworks player action, six calm fire effects along both sides, and a trigger that
 * spawns coin pickups. Every spawned object is parented to this one, so it moves and is destroyed
 * with the chunk.
 */
using UnityEngine;

public class Celebration : MonoBehaviour {
    private void Awake () {
        // Needs a Chunk component on the same object with its Endpoint assigned.
        Spawn (GetComponent<Chunk> ().Endpoint);
    }

    private void Spawn (Transform endpoint) {
        // Triggers
        var objFireworks = SpawnTrigger ("CheerTrigger", endpoint.position + new Vector3 (-5.5f, 0, 0), new Vector3 (0, 1, 0), new Vector3 (1, 2, 2));
        var trgFireworks = objFireworks.AddComponent<PlayerTrigger> ();
        trgFireworks.SetTrigger (PlayerAction.CheerFireworks, false);

        // Fire effects
        // Indexed in step with offsets, so both arrays must keep six entries. Flames nearer the
        // endpoint (x -1) last three times longer.
        var durationFactors = new float[] { 1f, 1f, 1.5f, 1.5f, 3f, 3f};
        var offsets = new Vector3[] {
            new Vector3(-6.0f, 0.65f, 1.35f),
            new Vector3(-6.0f, 0.65f, -1.35f),
            new Vector3(-3.5f, 0.65f, 1.35f),
            new Vector3(-3.5f, 0.65f, -1.35f),
            new Vector3(-1.0f, 0.65f, 1.35f),
            new Vector3(-1.0f, 0.65f, -1.35f),
        };

        for (var i = 0; i < offsets.Length; ++i) {
            var obj = Instantiate (Vfx.PfbFireCalm, endpoint.position + offsets[i], transform.rotation);
            obj.transform.SetParent (transform);

            var parts = obj.GetComponentsInChildren<ParticleSystem>();
            foreach (var part in parts) {
                var main = part.main;
                // Scales each particle system's start lifetime, so a factor of 3 turns a 2 second
                // lifetime into 6 seconds.
                main.startLifetimeMultiplier *= durationFactors[i];
            }
        }

        // Pickups
        // If high diff, % chance for a mega coin.
        var rsc = Difficulty.Curr >= Diff.Hard && Random.Range(0f, 1f) < 0.05f ? PickupRsc.MegaCoin : PickupRsc.Coin;

        var objPickup = SpawnTrigger ("SPCoins", endpoint.position + new Vector3 (-3.5f, 0.5f, 0), default, new Vector3(2.5f, 0, 0));
        var spPickup = objPickup.AddComponent<SpawnPickup> ();
        spPickup.SetRsc (rsc);
        spPickup.Activate (1, 3, new Bool3 (true, false, false), default);
    }

    /// <summary>
    /// Creates an empty child at pos with a trigger box collider, whose centre and size are in
    /// local space.
    /// </summary>
    private GameObject SpawnTrigger(string objName, Vector3 pos, Vector3 centre, Vector3 size) {
        var obj = new GameObject(objName);
        obj.transform.position = pos;
        obj.transform.SetParent(transform);

        var col = obj.AddComponent<BoxCollider>();
        col.isTrigger = true;
        col.center = centre;
        col.size = size;

        return obj;
    }
}
