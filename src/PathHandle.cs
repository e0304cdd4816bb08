/*
 * Toggles the inspect indicator through IsInspected and switches it off on enable and whenever
 * V5PrefabHook reports an edit-mode change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathHandle : MonoBehaviour {

    [SerializeField]
    private GameObject inspectIndicator;

    private bool isInspected;

    public bool IsInspected {
        set {
            inspectIndicator.SetActive (value);
            isInspected = value;
        }
    }

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    void OnEnable () {
        IsInspected = false;
        // Removing before adding leaves one subscription however often OnEnable runs.
        V5PrefabHook.OnChangeEditMode -= OnChangedEditMode;
        V5PrefabHook.OnChangeEditMode += OnChangedEditMode;
    }

    void OnDisable () {
        V5PrefabHook.OnChangeEditMode -= OnChangedEditMode;
    }

    void OnChangedEditMode (V5EditModes mode) {
        Debug.Log ("OnChangedEditMode:pathHandle");
        IsInspected = false;
    }
}
