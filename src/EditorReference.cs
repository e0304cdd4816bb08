using UnityEngine;

[ExecuteInEditMode]
public class EditorReference : MonoBehaviour {

    [SerializeField]
    public GameObject inspectIndicator;

    [SerializeField]
    public GameObject pathHandle;

    public static EditorReference instance;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The most recently enabled instance wins. V5Enemies.CreateNew reads it, so one must be
    /// enabled beforehand.
    /// </summary>
    void OnEnable () {
        instance = this;
    }
}
