/*
 * Checks Grid on grids from Scene.LoadGrid, whose cells are 0.64 units. It covers layout and
 * colouring on rebuild, one-row resizing within a floor and a ceiling, lookup, sizes and
 * directions, bounds highlighting and occupancy. Expected positions are worked by hand from cell
 * size, grid position and angles.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class GridTests : Scene {

    [Fact]
    public void RebuildGridLaysOutRowMajorCellsAlongTheAnglesInACheckerboard () {
        Grid grid = LoadGrid (3, 2);
        grid.transform.position = new Vector3 (1f, 1f, 0f);
        grid.cellPixelHeight = 32;
        grid.verAngle = 90f;
        grid.RebuildGrid (grid);
        // The first cells are copied out and one is destroyed by hand, so the second rebuild must
        // cope with a dead entry and still leave every first cell destroyed.
        List<Cell> first = new List<Cell> (grid.cellList);
        Object.DestroyImmediate (grid.cellList [0].gameObject);
        grid.RebuildGrid (grid);

        Assert.Equal (0.64f, grid.cellUnitWidth, 4);
        Assert.Equal (0.32f, grid.cellUnitHeight, 4);
        Assert.True (first.TrueForAll (c => c == null));
        Assert.Equal (6, grid.cellList.Count);
        // With width 3, index 5 is row 1, column 2: the name gives row then column, and location
        // gives column then row.
        Cell cell = grid.cellList [5];
        Assert.Equal ("cell-1x2", cell.name);
        Assert.Equal (new Vector2 (2f, 1f), cell.location);
        // Column 2 adds 2 x 0.64 along +x, and row 1 at verAngle 90 moves one 0.32 cell height
        // along -x.
        Near (new Vector3 (1f + 1.28f - 0.32f, 1f, 0f), cell.transform.position);
        // Gray where row plus column is odd, as at index 3, which is row 1, column 0.
        Assert.Equal (new[] { Color.white, Color.gray, Color.white, Color.gray, Color.white, Color.gray },
            grid.cellList.ConvertAll (c => c.sprite.color));
    }

    [Fact]
    public void DecreaseThenIncreaseReplacesTheTopRow () {
        Grid grid = LoadGrid (2, 12);
        grid.RebuildGrid (grid);
        List<Cell> top = grid.GetRowCells (11);

        Assert.True (grid.Decrease ());
        Assert.True (top.TrueForAll (c => c == null));
        Assert.True (grid.Increase ());
        Assert.Equal (12, grid.height);
        List<Cell> added = grid.GetRowCells (11);
        Assert.True (added.TrueForAll (c => c != null));
        Assert.Equal (new[] { "cell-11x0", "cell-11x1" }, added.ConvertAll (c => c.name));
        Assert.Equal (new Vector2 (1f, 11f), added [1].location);
        // At the default angles, row 11 is 11 x 0.64 = 7.04 up and column 1 is 0.64 across.
        Near (new Vector3 (0.64f, 7.04f, 0f), added [1].transform.position);

        Assert.True (grid.Decrease ());
        Assert.True (added.TrueForAll (c => c == null));
        Assert.Equal (22, grid.cellList.Count);
    }

    [Fact]
    public void IncreaseStopsAtTheCeilingAndDecreaseAtTheFloor () {
        Grid grid = LoadGrid (2, 10);
        grid.heightCeiling = 11;
        grid.RebuildGrid (grid);

        // A grid that starts at height 10 refuses to shrink; with the ceiling at 11 it grows once,
        // to 11 x 2 = 22 cells.
        Assert.False (grid.Decrease ());
        Assert.True (grid.Increase ());
        Assert.False (grid.Increase ());
        Assert.Equal (11, grid.height);
        Assert.Equal (22, grid.cellList.Count);
    }

    [Fact]
    public void FindsCellsAndPlacesAlongTheAngles () {
        Grid grid = LoadGrid (5, 3);
        grid.transform.position = new Vector3 (1f, 1f, 0f);
        grid.horAngle = 90f;
        grid.verAngle = 90f;
        grid.RebuildGrid (grid);

        Assert.Equal (new KeyValuePair<int, int> (2, 2), grid.GetIndexes (grid.cellList [12]));
        Assert.Equal (grid.cellList.GetRange (5, 5), grid.GetRowCells (1));
        // 5 x 0.64 = 3.2 and 3 x 0.64 = 1.92; the 90 degree angles turn the horizontal direction
        // from +x to +y and the vertical one from +y to -x.
        Assert.Equal (3.2f, grid.UnitWidth, 4);
        Assert.Equal (1.92f, grid.UnitHeight, 4);
        Near (new Vector3 (0f, 1f, 0f), grid.HorizontalDirection);
        Near (new Vector3 (-1f, 0f, 0f), grid.VerticalDirection);
        // EndPoint leaves out the grid position, while GetCenterTop adds it: (1, 1), then 1.92
        // along -x and 1.28, two cell widths, along +y.
        Near (new Vector3 (-1.92f, 0f, 0f), grid.EndPoint);
        Near (new Vector3 (1f - 1.92f, 1f + 1.28f, 0f), grid.GetCenterTop ());
    }

    [Fact]
    public void CompareBoundsHighlightsTheCellsUnderAnObjectUntilResetColorAndFindsNothingFarAway () {
        Grid grid = LoadGrid (3, 2);
        grid.RebuildGrid (grid);
        // The box spans x 0.27 to 0.37, and cell 0 ends and cell 1 begins at 0.32, so both touch
        // it; row 1 starts at y 0.32, out of reach.
        Bounds bounds = new Bounds (new Vector3 (0.32f, 0f, 0f), new Vector3 (0.1f, 0.1f, 0f));
        Collider2D hit;
        Bounds last;

        Assert.True (grid.CompareBounds (bounds, out hit));
        Assert.Same (grid.cellList [0].collider, hit);
        Assert.True (grid.CompareBounds (bounds, 1, out last));
        Near (grid.cellList [1].transform.position, last.center);
        Assert.Equal (new[] { Color.red, Color.red, Color.white, Color.white, Color.white, Color.white },
            grid.cellList.ConvertAll (c => c.sprite.color));
        grid.ResetColor ();
        Assert.True (grid.cellList.TrueForAll (c => c.sprite.color.Equals (Color.white)));

        bounds.center = new Vector3 (9f, 9f, 0f);
        Assert.False (grid.CompareBounds (bounds, out hit));
        Assert.Null (hit);
        grid.cellList [2].sprite.color = Color.red;
        Assert.False (grid.CompareBounds (bounds, 1, out last));
        Assert.Equal (new Bounds (), last);
        Assert.True (grid.cellList.TrueForAll (c => c.sprite.color.Equals (Color.white)));
    }

    [Fact]
    public void CellHoldsAnObjectAndGivesItItsLocation () {
        Grid grid = LoadGrid (3, 2);
        grid.RebuildGrid (grid);
        Cell cell = grid.cellList [4];
        EditorGameObject obj = Keep (new GameObject ("object")).AddComponent<EditorGameObject> ();

        // Index 4 at width 3 is row 1, column 1. Removal resets the index to (0, 0), and a second
        // RemoveChild on the empty cell is expected to throw.
        cell.AddChild (obj);
        Assert.True (cell.IsOccupied);
        Assert.False (grid.cellList [3].IsOccupied);
        Assert.Same (obj, cell.GetChild ());
        Assert.Equal (new Vector2 (1f, 1f), obj.gridIndex);

        Assert.Same (obj, cell.RemoveChild ());
        Assert.False (cell.IsOccupied);
        Assert.Equal (new Vector2 (0f, 0f), obj.gridIndex);
        Assert.Throws<System.ArgumentOutOfRangeException> (() => cell.RemoveChild ());
    }
}
