/*
 * When the player enters, fires a chunk event carrying the configured StreamId.
 */
using UnityEngine;

public class LoadTrigger : Trigger
{
    [SerializeField]
    int StreamId;

    protected override void OnTrigger(Collider c)
    {
        if (!IsConsumed && c.gameObject.CompareTag("Player"))
        {
            IncrementTrigger();

            EventManager.FireChunk(new ChunkEventArgs(StreamId));
        }
    }
}
