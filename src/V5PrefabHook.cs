using UnityEngine;

public class V5PrefabHook : MonoBehaviour {

    /// <summary>
    /// Static, like the EditorMouseEvent delegates: the editor raises it on every edit-mode change.
    /// </summary>
    public static ChangeEditModeAction OnChangeEditMode;

    public delegate void ChangeEditModeAction (V5EditModes mode);
}
