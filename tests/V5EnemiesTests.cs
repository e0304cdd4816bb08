/*
 * Tests that V5Enemies.CreateNew clones an enemy prefab with its path and a child path handle,
 * that AddPath repoints both path references, and how the handle's inspect indicator reacts to
 * edit-mode changes. Both tests build their scene through CreateEnemy, which registers the
 * editorReference with a handle prefab before calling CreateNew.
 */
using UnityEngine;
using Xunit;

public class V5EnemiesTests : Scene {

    /// <summary>
    /// Set by CreateEnemy so the first test can check that the clone refers to this same object.
    /// </summary>
    GameObject path;

    V5Enemies CreateEnemy () {
        path = Keep (new GameObject ("path"));
        GameObject handlePrefab = Keep (Host.PathHandlePrefab ());
        Keep (Host.Load<EditorReference> ("editorReference", r => r.pathHandle = handlePrefab));
        V5Item item = new V5Item { prefab = Keep (Host.EnemyPrefab (path.transform)), type = V5ItemTypes.Enemy };
        return Keep (V5Enemies.CreateNew (item)).GetComponent<V5Enemies> ();
    }

    [Fact]
    public void CreateNewClonesThePrefabWithItsPathAndAPathHandleThenAddPathRepointsIt () {
        V5Enemies enemy = CreateEnemy ();

        Assert.Equal ("enemy(Clone)", enemy.name);
        Assert.Equal (V5ItemTypes.Enemy, enemy.itemType);
        Assert.Same (path, enemy.path);
        PathHandle handle = enemy.gameObject.GetComponentInChildren<PathHandle> ();
        Assert.Same (enemy.transform, handle.transform.parent);
        Assert.Equal (Vector3.zero, handle.transform.localPosition);

        GameObject other = Keep (new GameObject ("other"));
        // AddPath must update both the spawner listener's pathPrefab and the enemy's own path.
        enemy.AddPath (other);
        Assert.Same (other.transform, enemy.GetComponent<WaveTriggeredSpawnerListener> ().pathPrefab);
        Assert.Same (other, enemy.path);
    }

    [Fact]
    public void PathHandleIsClearedByEditModeChangesAndByEnablingButNotWhileDisabled () {
        PathHandle handle = CreateEnemy ().gameObject.GetComponentInChildren<PathHandle> ();
        // The indicator is read by field name through Host.Field, as the test has no public member
        // for it.
        GameObject indicator = (GameObject)Host.Field (handle, "inspectIndicator").GetValue (handle);

        handle.IsInspected = true;
        Assert.True (indicator.activeSelf);
        V5PrefabHook.OnChangeEditMode (V5EditModes.Place);
        Assert.False (indicator.activeSelf);

        handle.IsInspected = true;
        handle.gameObject.SetActive (false);
        // While the handle is inactive the mode change leaves the indicator on; only re-enabling
        // it clears it.
        V5PrefabHook.OnChangeEditMode (V5EditModes.Place);
        Assert.True (indicator.activeSelf);
        handle.gameObject.SetActive (true);
        Assert.False (indicator.activeSelf);
    }
}
