/*
 * A script whose only field holds a path transform.
 */
using UnityEngine;

public class WaveTriggeredSpawnerListener : MonoBehaviour {

    public Transform pathPrefab;
}
