/*
 * Checks that a JTDynamicBase enabled beside an active grid takes that grid, builds one cell and
 * subscribes to EditorMouseEvent.OnKeyUp. It then checks that it rebuilds to a size, reuses its
 * list on a repeat rebuild, and unsubscribes when deactivated.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class JTDynamicBaseTests : Scene {

    [Fact]
    public void DynamicBaseBuildsOneCellOnEnableThenRebuildsThroughTheSceneGrid () {
        Grid grid = LoadGrid (3, 3);
        grid.RebuildGrid (grid);
        GameObject prefab = Keep (Host.CellPrefab ());
        JTDynamicBase dynamicBase = Keep (Host.Load<JTDynamicBase> ("dynamicBase", b => Host.Field (b, "basePrefab").SetValue (b, prefab)));

        Assert.Same (grid, Host.Field (dynamicBase, "grid").GetValue (dynamicBase));
        Assert.Equal (new Vector2 (1f, 1f), dynamicBase.GetCellDimensions ());
        Cell single = Assert.Single (dynamicBase.cellList);
        Assert.Contains (EditorMouseEvent.OnKeyUp.GetInvocationList (), d => ReferenceEquals (d.Target, dynamicBase));

        dynamicBase.Rebuild (new Vector2 (2f, 3f));
        Assert.True (single == null);
        // The components come back swapped: Rebuild (2, 3) gives 3 by 2.
        Assert.Equal (new Vector2 (3f, 2f), dynamicBase.GetCellDimensions ());
        List<Vector3> positions = dynamicBase.GetCellPositions ();
        Assert.Equal (6, positions.Count);
        // Six positions centred on the origin, 0.64 apart: x runs from -0.64 to 0.64 and y from
        // -0.32 to 0.32.
        Near (new Vector3 (-0.64f, -0.32f, 0f), positions [0]);
        Near (new Vector3 (0.64f, 0.32f, 0f), positions [5]);

        List<Cell> cells = dynamicBase.cellList;
        dynamicBase.Rebuild (new Vector2 (2f, 3f));
        Assert.Same (cells, dynamicBase.cellList);
        Assert.True (cells.TrueForAll (c => c != null));

        dynamicBase.gameObject.SetActive (false);
        Assert.Null (EditorMouseEvent.OnKeyUp);
    }
}
