using UnityEngine;

[ExecuteInEditMode]
public class JTTiledGuide : MonoBehaviour {

	/// <summary>
	/// Assigned in the inspector; this class never writes it.
	/// </summary>
	[SerializeField]
	public Cell[] cellList;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable () {
		
	}
}
