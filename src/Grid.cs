/*
 * Lays out a grid of Cell objects along two directions, each an axis turned about Z by horAngle or
 * verAngle, so rows can be skewed. cellList is kept in row-major order, and GetIndexes,
 * GetRowCells and Decrease rely on it holding width times height cells in that order. RebuildGrid
 * fills this grid's own list from its transform position, Increase and Decrease add or remove the
 * top row until height reaches heightCeiling or heightFloor, and Generate builds a centred block
 * under any parent for JTDynamicBase. CompareBounds finds cells whose colliders meet a box, and
 * one overload recolours every cell to mark the hits.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public class Grid : MonoBehaviour {

    public float horAngle;
    public float verAngle;

    public int width;
    public int height;
    public int heightCeiling = 40;
    public int heightFloor = 10;

    public int cellPixelWidth;
    public int cellPixelHeight;

    /// <summary>
    /// World-unit cell size; RebuildGrid derives both from the pixel sizes, while Generate,
    /// Increase and GetCenterTop read them as stored.
    /// </summary>
    public float cellUnitWidth;
    public float cellUnitHeight;

    public float pixelPerUnit;

    public GameObject cellObjectPrefab;

    public List<Cell> cellList = new List<Cell>();

    public int startColumnMovableArea;
    public int endColumnMovableArea;

    /// <summary>
    /// Units per pixel, e.g. 0.01 at 100 pixels per unit; a pixelPerUnit of 0 gives infinity.
    /// </summary>
    public float PixelRatio {
        get {
            return (1f / pixelPerUnit);
        }
    }

    public float UnitWidth {
        get {
            return width * (cellPixelWidth * PixelRatio);
        }
    }

    public float UnitHeight {
        get {
            return height * (cellPixelHeight * PixelRatio);
        }
    }

    [SerializeField]
    private Color warning = Color.red;

    void OnEnable () {
	}

    /// <summary>
    /// The X axis turned horAngle degrees about Z; 90 gives (0, 1, 0).
    /// </summary>
    public Vector3 HorizontalDirection {
        get {
            return (Quaternion.Euler (0f, 0f, horAngle) * new Vector3 (1f, 0f, 0f)).normalized;
        }
    }

    public Vector3 VerticalDirection {
        get {
            return (Quaternion.Euler (0f, 0f, verAngle) * new Vector3 (0f, 1f, 0f)).normalized;
        }
    }

    /// <summary>
    /// Offset from the grid's origin to its top edge, without transform.position.
    /// </summary>
    public Vector3 EndPoint {
        get {
            return height * (VerticalDirection * (cellPixelHeight * PixelRatio));
        }
    }

    public void ResetColor () {
        foreach (Cell c in cellList) {
            c.sprite.color = Color.white;
        }
    }

    /// <summary>
    /// Derived from the cell's place in cellList: index 12 at width 5 gives row 2, column 2, and a
    /// cell not in the list gives row 0, column -1.
    /// </summary>
    public KeyValuePair<int, int> GetIndexes (Cell c) {
        int index = cellList.IndexOf (c);
        int row = (index / width);
        int col = (index % width);

        return new KeyValuePair<int, int> (row, col);
    }

	/// <summary>
	/// Reads the width and height arguments, not the fields, and leaves Cell.location unset.
	/// </summary>
	public List<Cell> Generate (Transform parent, GameObject prefab, int width, int height) {
        Vector3 startPosition = parent.transform.position;
        Vector3 pos = startPosition;

        Cell[] cells = parent.GetComponentsInChildren<Cell> ();
        foreach (Cell cell in cells) {
            // Destroyed at once rather than deferred, so the GetComponentsInChildren call in
            // CenterOnParent finds only the new cells.
            DestroyImmediate (cell.gameObject);
        }

        List<Cell> list = new List<Cell> ();

        for (int y = 0; y < height; y++) {
            pos = startPosition;

            for (int x = 0; x < width; x++) {
                GameObject obj = Instantiate (prefab);

                obj.name = "cell-" + y + "x" + x;
                obj.transform.parent = parent;

                obj.transform.localPosition = Vector3.zero;
                list.Add (obj.GetComponent<Cell> ());

                Vector3 horDirection = (Quaternion.Euler (0f, 0f, horAngle) * new Vector3 (1f, 0f, 0f)).normalized;

                obj.transform.position = pos;
                pos += horDirection * cellUnitWidth;
            }

            Vector3 verDirection = (Quaternion.Euler (0f, 0f, verAngle) * new Vector3 (0f, 1f, 0f)).normalized;
            // Moving the row start along verDirection, not straight up, skews the rows when
            // verAngle and horAngle differ.
            startPosition += verDirection * cellUnitHeight;
        }

        CenterOnParent (parent, width, height);
        return list;
    }

    public void CenterOnParent (Transform parent, int width, int height) {
        Debug.Log ("CenterOnParent: " + width + " : " + height);
        Cell[] cells = parent.GetComponentsInChildren<Cell> ();

        // Both branches equal (n - 1) * cell / 2, e.g. 1.5 for width 4 and 1 for width 3 with
        // 1-unit cells, which moves the block's midpoint onto the first cell's old spot.
        float horOffset = width % 2.0f != 0 ? (width - 1) * cellUnitWidth * 0.5f : (width * cellUnitWidth * 0.5f) - (cellUnitWidth * 0.5f);
        float verOffset = height % 2.0f != 0 ? (height - 1) * cellUnitHeight * 0.5f : (height * cellUnitHeight * 0.5f) - (cellUnitHeight * 0.5f);

        Vector3 horDirection = HorizontalDirection * horOffset;
        Vector3 verDirection = VerticalDirection * verOffset;
        Vector3 offset = verDirection + horDirection;

        foreach (Cell c in cells) {
            c.transform.localPosition = new Vector3 (
                c.transform.localPosition.x - offset.x,
                c.transform.localPosition.y - offset.y,
                0f);
        }

    }

    
    /// <summary>
    /// Integer division picks column width / 2: width 5, height 10, 1-unit cells and zero angles
    /// give transform.position + (2, 10, 0).
    /// </summary>
    public Vector3 GetCenterTop () {
        Vector3 horDirection = (Quaternion.Euler (0f, 0f, horAngle) * new Vector3 (1f, 0f, 0f)).normalized;
        Vector3 verDirection = (Quaternion.Euler (0f, 0f, verAngle) * new Vector3 (0f, 1f, 0f)).normalized;
        Vector3 position = transform.position;

        Vector3 pos = position + (verDirection * cellUnitHeight * height);
        pos += horDirection * (cellUnitWidth * (width / 2));

        return pos;
    }

    /// <summary>
    /// Each GetIndexes call does a linear IndexOf, so this scan grows with the square of the cell
    /// count.
    /// </summary>
    public List<Cell> GetRowCells (int row) {
        List<Cell> cells = new List<Cell> ();
        foreach (Cell c in cellList) {
            if (GetIndexes (c).Key == row) {
                cells.Add (c);
            }
        }
        return cells;
    }

    public bool Increase () {
        if (height == heightCeiling) {
            return false;
        }

        Vector3 horDirection = (Quaternion.Euler (0f, 0f, horAngle) * new Vector3 (1f, 0f, 0f)).normalized;
        Vector3 verDirection = (Quaternion.Euler (0f, 0f, verAngle) * new Vector3 (0f, 1f, 0f)).normalized;
        Vector3 position = transform.position;

        // The new row sits one cell above the current top, in RebuildGrid's uncentred layout.
        Vector3 pos = position + (verDirection * cellUnitHeight * height);
        int row = height;
        for (int i = 0; i < width; i++) {
            GameObject obj = Instantiate (cellObjectPrefab);

            obj.name = "cell-" + row + "x" + i;
            obj.transform.parent = transform;

            Cell cell = obj.GetComponent<Cell> ();
            // Appended last, so after height++ GetIndexes maps these cells to the old height as
            // their row; no checkerboard shading is applied.
            cellList.Add (cell);
            cell.location = new Vector2 (i, row);

            obj.transform.position = pos;
            
            pos += horDirection * cellUnitWidth;
        }

        height++;
        return true;
    }

    
    public bool Decrease () {
        if (height == heightFloor) {
            return false;
        }

        // Collected first, so removing from cellList inside the loop does not disturb iteration.
        List<Cell> cells = GetRowCells(height - 1);
        foreach (Cell c in cells) {
            // A destroyed cell equals null under Unity's comparison and is only dropped from the
            // list.
            if (c == null) {
                cellList.Remove (c);
                continue;
            }
            cellList.Remove (c);
            DestroyImmediate (c.gameObject);
        }

        height--;

        return true;
    }
    

    /// <summary>
    /// Acts on the grid passed in: unit sizes come from pixels, e.g. 64 pixels at 100 per unit give
    /// 0.64, then every listed cell is destroyed and rows are laid from the grid's position with
    /// location (column, row).
    /// </summary>
    public void RebuildGrid (Grid grid) {
        grid.cellUnitWidth = grid.PixelRatio * grid.cellPixelWidth;
        grid.cellUnitHeight = grid.PixelRatio * grid.cellPixelHeight;
        
        Vector3 startPosition = grid.transform.position;
        Vector3 pos = startPosition;

        foreach (Cell cell in grid.cellList) {
            // A null entry, a cell already destroyed, is skipped.
            if(cell == null) {
                continue;
            }
            DestroyImmediate(cell.gameObject);
        }
        grid.cellList = new List<Cell> ();

        for (int y = 0; y < grid.height; y++) {
            pos = startPosition;

            for (int x = 0; x < grid.width; x++) {
                GameObject obj = Instantiate (grid.cellObjectPrefab);

                obj.name = "cell-" + y + "x" + x;
                obj.transform.parent = grid.GetComponent<Transform>();

                // Cells whose column and row parity differ, such as (0, 1) and (1, 0), turn gray
                // in a checkerboard that ResetColor and the counted CompareBounds later overwrite.
                if (x % 2 == 0 && y % 2 != 0) {
                    obj.GetComponentInChildren<SpriteRenderer> ().color = Color.gray;
                }

                if (x % 2 != 0 && y % 2 == 0) {
                    obj.GetComponentInChildren<SpriteRenderer> ().color = Color.gray;
                }

                Cell cell = obj.GetComponent<Cell> ();
                grid.cellList.Add (cell);
                cell.location = new Vector2 (x, y);


                Vector3 horDirection = (Quaternion.Euler (0f, 0f, grid.horAngle) * new Vector3 (1f, 0f, 0f)).normalized;

                obj.transform.position = pos;
                pos += horDirection * grid.cellUnitWidth;
            }

            Vector3 verDirection = (Quaternion.Euler (0f, 0f, grid.verAngle) * new Vector3 (0f, 1f, 0f)).normalized;
            startPosition += verDirection * grid.cellUnitHeight;
        }
    }

    public bool CompareBounds (Bounds bounds, out Collider2D collider) {
        collider = null;

        foreach (Cell cell in cellList) {
            if (bounds.Intersects (cell.collider.bounds)) {
                collider = cell.collider;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Paints hits red and all other cells white, then returns the bounds of the last hit in list
    /// order.
    /// </summary>
    public bool CompareBounds (Bounds bounds, int count, out Bounds retBounds) {
        retBounds = new Bounds ();

        List<Collider2D> colliders = new List<Collider2D>();
        List<SpriteRenderer> sprites = new List<SpriteRenderer> ();

        foreach (Cell cell in cellList) {
            if (bounds.Intersects (cell.collider.bounds)) {
                cell.sprite.color = Color.red;
                colliders.Add (cell.collider);
                sprites.Add (cell.sprite);
            } else {
                cell.sprite.color = Color.white;
            }
        }

        if (colliders.Count > 0) {
            retBounds = colliders [colliders.Count - 1].bounds;
            return true;
        }

        return false;
    }

    void OnDrawGizmos () {
        Vector3 camPosition = Camera.current.transform.position;
    }
}
