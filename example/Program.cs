/*
 * Builds the cell, path-handle and enemy prefabs, then loads the grid, editor reference and
 * dynamic base through Host. Host.Load fills each component while its object is inactive, so
 * OnEnable sees the filled fields. The later calls share state in order: the enemy goes into the
 * cell that the rebuilt grid holds at index 7, and the enemy's collider bounds feed CompareBounds.
 * The path handle under the enemy is then switched by the inspect flag and afterwards by the
 * edit-mode delegate.
 */
using UnityEngine;
using System.Reflection;

// Does Unity's part for one scene: builds the prefabs and the scene, then makes the calls that the
// editor makes, a line for each.
GameObject cellPrefab = Host.CellPrefab ();
GameObject handlePrefab = Host.PathHandlePrefab ();
GameObject path = new GameObject ("path");
// The path object is made first because the enemy prefab's listener keeps its transform as
// pathPrefab.
GameObject enemyPrefab = Host.EnemyPrefab (path.transform);

// Cells of 64 pixels at 100 pixels a unit match the cell prefab's 0.64 unit sprite and collider.
Grid grid = Host.Load<Grid> ("grid", g => {
    g.width = 5;
    g.height = 10;
    g.cellPixelWidth = 64;
    g.cellPixelHeight = 64;
    g.pixelPerUnit = 100f;
    g.cellObjectPrefab = cellPrefab;
});
Host.Load<EditorReference> ("editorReference", r => r.pathHandle = handlePrefab);
// basePrefab is private, so it is set by reflection inside the fill, before activation enables the
// component.
JTDynamicBase dynamicBase = Host.Load<JTDynamicBase> ("dynamicBase", b => Host.Field (b, "basePrefab").SetValue (b, cellPrefab));

grid.RebuildGrid (grid);
Cell cell = grid.cellList [7];
Debug.Log ("RebuildGrid: " + grid.cellList.Count + " cells; " + cell.name + " at " + cell.transform.position + ", " + cell.sprite.color);
Debug.Log ("Increase: " + grid.Increase () + ", height " + grid.height + ", " + grid.cellList.Count + " cells");
Debug.Log ("Decrease: " + grid.Decrease () + ", height " + grid.height + ", " + grid.cellList.Count + " cells");

V5Enemies enemy = V5Enemies.CreateNew (new V5Item { prefab = enemyPrefab, type = V5ItemTypes.Enemy }).GetComponent<V5Enemies> ();
enemy.transform.position = cell.transform.position;
cell.AddChild (enemy);
Debug.Log ("CreateNew: " + enemy.name + " (" + enemy.itemType + ") on " + enemy.path.name + ", in " + cell.name + ": gridIndex " + enemy.gridIndex + ", occupied " + cell.IsOccupied);

Bounds bounds = JTMath.CalculateAbsoluteColliderBounds (enemy.transform);
Collider2D hit;
Bounds last;
// Concatenation runs left to right, so each out value is read only after its call, and the colour
// is read after both calls.
Debug.Log ("CompareBounds: " + grid.CompareBounds (bounds, out hit) + ", first " + hit.name + "; " + grid.CompareBounds (bounds, 1, out last) + ", last at " + last.center + ", " + cell.sprite.color);
grid.ResetColor ();
Debug.Log ("ResetColor: " + cell.sprite.color);

dynamicBase.Rebuild (new Vector2 (2f, 3f));
Debug.Log ("Rebuild: " + dynamicBase.GetCellDimensions () + ", " + string.Join (" ", dynamicBase.GetCellPositions ()));

PathHandle handle = enemy.gameObject.GetComponentInChildren<PathHandle> ();
GameObject indicator = (GameObject)Host.Field (handle, "inspectIndicator").GetValue (handle);
handle.IsInspected = true;
Debug.Log ("IsInspected: indicator " + indicator.activeSelf);
// The delegate is invoked directly with Place, and the indicator is logged again to show what that
// changed.
V5PrefabHook.OnChangeEditMode (V5EditModes.Place);
Debug.Log ("OnChangeEditMode: indicator " + indicator.activeSelf);

/// <summary>
/// What Unity does for these scripts: the prefabs as the editor holds them, and scene objects
/// loaded as Unity loads them.
/// </summary>
public static class Host {

    public static GameObject CellPrefab () {
        GameObject prefab = new GameObject ("cell");
        Cell cell = prefab.AddComponent<Cell> ();
        cell.sprite = prefab.AddComponent<SpriteRenderer> ();
        cell.sprite.size = new Vector2 (0.64f, 0.64f);
        BoxCollider2D box = prefab.AddComponent<BoxCollider2D> ();
        box.size = cell.sprite.size;
        cell.collider = box;
        return prefab;
    }

    /// <summary>
    /// The indicator is parented under the handle inside the fill, so it is already a child when
    /// the handle is activated.
    /// </summary>
    public static GameObject PathHandlePrefab () {
        GameObject indicator = new GameObject ("inspectIndicator");
        return Load<PathHandle> ("pathHandle", h => {
            indicator.transform.parent = h.transform;
            Field (h, "inspectIndicator").SetValue (h, indicator);
        }).gameObject;
    }

    public static GameObject EnemyPrefab (Transform path) {
        GameObject prefab = new GameObject ("enemy");
        prefab.AddComponent<SpriteRenderer> ().size = new Vector2 (0.5f, 0.5f);
        prefab.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
        prefab.AddComponent<WaveTriggeredSpawnerListener> ().pathPrefab = path;
        return prefab;
    }

    /// <summary>
    /// Inactive while its component is added and filled, then activated, which enables it.
    /// </summary>
    public static T Load<T> (string name, System.Action<T> fill) where T : Component, new () {
        GameObject obj = new GameObject (name);
        // Deactivating first stops AddComponent from sending OnEnable to a component whose fields
        // are still empty.
        obj.SetActive (false);
        T component = obj.AddComponent<T> ();
        fill (component);
        obj.SetActive (true);
        return component;
    }

    /// <summary>
    /// A private serialized field, which Unity fills from the scene.
    /// </summary>
    public static FieldInfo Field (object target, string name) {
        // Private fields declared on a base class are not found, and a name that is not there
        // gives null.
        return target.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
