using UnityEngine;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The engine's state is static: the tests run one at a time, and each destroys what it made.
/// </summary>
public abstract class Scene : System.IDisposable {

    readonly List<GameObject> made = new List<GameObject> ();

    protected T Keep<T> (T obj) where T : Object {
        made.Add (obj is Component component ? component.gameObject : obj as GameObject);
        return obj;
    }

    /// <summary>
    /// A grid of 64 x 64 pixel cells at 100 pixels a unit, loaded as the scene holds it.
    /// </summary>
    protected Grid LoadGrid (int width, int height) {
        GameObject prefab = Keep (Host.CellPrefab ());
        return Keep (Host.Load<Grid> ("grid", g => {
            g.width = width;
            g.height = height;
            g.cellPixelWidth = 64;
            g.cellPixelHeight = 64;
            g.pixelPerUnit = 100f;
            g.cellObjectPrefab = prefab;
        }));
    }

    protected static void Near (Vector3 expected, Vector3 actual) {
        Assert.Equal (expected.x, actual.x, 4);
        Assert.Equal (expected.y, actual.y, 4);
        Assert.Equal (expected.z, actual.z, 4);
    }

    public void Dispose () {
        foreach (GameObject obj in made) {
            if (obj != null) {
                Object.DestroyImmediate (obj);
            }
        }
    }
}
