/*
 * Checks JTMath's corner and bounds helpers on two nested enemy prefabs, each with a 0.5 unit
 * square sprite and collider, and on a null or bare transform.
 */
using UnityEngine;
using Xunit;

public class JTMathTests : Scene {

    [Fact]
    public void MeasuresTheCornersAndBoundsOfAnObjectAndItsEnabledChildren () {
        GameObject root = Keep (Host.EnemyPrefab (null));
        root.transform.position = new Vector3 (2f, 3f, 0f);
        // The child is not kept, because destroying the root destroys it too.
        GameObject child = Host.EnemyPrefab (null);
        child.transform.position = new Vector3 (3f, 4f, 0f);
        child.transform.parent = root.transform;
        // The root's square around (2, 3), from bottom left through top left and top right to
        // bottom right.
        Vector3[] corners = { new Vector3 (1.75f, 2.75f, 0f), new Vector3 (1.75f, 3.25f, 0f), new Vector3 (2.25f, 3.25f, 0f), new Vector3 (2.25f, 2.75f, 0f) };

        Assert.Equal (corners, JTMath.GetWorldCorners (root.GetComponent<SpriteRenderer> ()));
        Assert.Equal (corners, JTMath.GetColliderWorldCorners (root.GetComponent<BoxCollider2D> ()));
        // Over both squares x spans 1.75 to 3.25 and y spans 2.75 to 4.25, giving centre (2.5,
        // 3.5) and size 1.5.
        Bounds whole = new Bounds (new Vector3 (2.5f, 3.5f, 0f), new Vector3 (1.5f, 1.5f, 0f));
        Assert.Equal (whole, JTMath.CalculateAbsoluteWidgetBounds (root.transform));
        Assert.Equal (whole, JTMath.CalculateAbsoluteColliderBounds (root.transform));

        // A disabled collider is left out, so only the root's square remains.
        child.GetComponent<BoxCollider2D> ().enabled = false;
        Bounds rootOnly = JTMath.CalculateAbsoluteColliderBounds (root.GetComponentsInChildren<Collider2D> ());
        Assert.Equal (corners [0], rootOnly.min);
        Assert.Equal (corners [2], rootOnly.max);
    }

    [Fact]
    public void BoundsOfNoTransformOrOfOneWithoutRenderersHaveNoSize () {
        GameObject bare = Keep (new GameObject ("bare"));
        bare.transform.position = new Vector3 (2f, 3f, 0f);

        Assert.Equal (new Bounds (Vector3.zero, Vector3.zero), JTMath.CalculateAbsoluteWidgetBounds (null));
        Assert.Equal (new Bounds (Vector3.zero, Vector3.zero), JTMath.CalculateAbsoluteColliderBounds ((Transform)null));
        Assert.Equal (new Bounds (bare.transform.position, Vector3.zero), JTMath.CalculateAbsoluteWidgetBounds (bare.transform));
        Assert.Equal (new Bounds (bare.transform.position, Vector3.zero), JTMath.CalculateAbsoluteColliderBounds (bare.transform));
    }
}
