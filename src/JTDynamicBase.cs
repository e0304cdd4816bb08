/*
 * Keeps a block of cells under this object sized by width and height, built through Grid.Generate.
 * On enable it finds a Grid if none is set, resubscribes its key handler on EditorMouseEvent and
 * requests a 1 by 1 block, which does nothing when those are already the stored sizes.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class JTDynamicBase : MonoBehaviour {

    [SerializeField]
    private Grid grid;

    [SerializeField]
    private int width;

    [SerializeField]
    private int height;

    [SerializeField]
    private GameObject basePrefab;

    public List<Cell> cellList = new List<Cell> ();

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    void OnEnable () {
        if (grid == null) {
            grid = FindObjectOfType<Grid> ();
        }

        EditorMouseEvent.OnKeyUp -= OnKeyUp;
        EditorMouseEvent.OnKeyUp += OnKeyUp;

        Rebuild (new Vector2 (1f, 1f));
    }

    void OnDisable () {
        EditorMouseEvent.OnKeyUp -= OnKeyUp;
    }

    void OnKeyUp (KeyCode code) {

    }

    public void Rebuild (Vector2 dimensions) {
        // dimensions.x sets height and dimensions.y sets width, so (3, 5) gives 3 rows of 5;
        // GetCellDimensions returns them the other way round, as (width, height).
        if (width == dimensions.y && height == dimensions.x) {
            return;
        }

        width = (int)dimensions.y;
        height = (int)dimensions.x;
        Generate ();
    }

    protected void Generate () {
        cellList = grid.Generate (transform, basePrefab, width, height);
    }

    public List<Vector3> GetCellPositions () {
        List<Vector3> posList = new List<Vector3> ();
        foreach (Cell c in cellList) {
            posList.Add (c.transform.localPosition);
        }
        return posList;
    }

    public Vector2 GetCellDimensions () {
        return new Vector2 (width, height);
    }
}
