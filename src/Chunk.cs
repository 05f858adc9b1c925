/*
 * A chunk's component exposing its Endpoint transform, assignable in the Inspector.
 */
using UnityEngine;

public class Chunk : MonoBehaviour
{
	public Transform Endpoint;
}
