/*
 * Creates an enemy editor object from a V5Item by instantiating its prefab, adding this component
 * with the item's type and spawner path, and parenting a path handle at the object's origin.
 */
using UnityEngine;

public class V5Enemies : EditorGameObject {

    [SerializeField]
    public GameObject path;

    public static GameObject CreateNew (V5Item item) {
        GameObject obj = Instantiate (item.prefab);

        V5Enemies c = obj.AddComponent<V5Enemies> ();
        c.itemType = item.type;
        // Needs a WaveTriggeredSpawnerListener with pathPrefab set on the prefab, and
        // EditorReference.instance, set in its OnEnable.
        c.path = obj.GetComponent<WaveTriggeredSpawnerListener> ().pathPrefab.gameObject;

        GameObject pathHandle = Instantiate (EditorReference.instance.pathHandle);
        pathHandle.transform.parent = obj.transform;
        pathHandle.transform.localPosition = Vector3.zero;

        return obj;
    }

    public void AddPath (GameObject path) {
        GetComponent<WaveTriggeredSpawnerListener> ().pathPrefab = path.transform;
        this.path = path;
    }
}
