/*
 * Holds the editor objects placed on one grid cell, stamping each added object's gridIndex with
 * the cell's location and resetting it to (0, 0) on removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cell : MonoBehaviour {

	[SerializeField]
	public SpriteRenderer sprite;

	[SerializeField]
	public Collider2D collider;

	[SerializeField]
	public Vector2 location;

	[SerializeField]
	public bool isOccupied;

	[SerializeField]
	public List<EditorGameObject> children;

    /// <summary>
    /// True whenever the child list is non-empty; the serialized isOccupied field is not read here.
    /// </summary>
    public bool IsOccupied {
		get { 
			return children.Count > 0;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void AddChild (EditorGameObject obj) {
		children.Add (obj);
		obj.gridIndex = location;
    }

	/// <summary>
	/// This and RemoveChild use only the first child and throw on an empty list.
	/// </summary>
	public EditorGameObject GetChild () {
		return children [0];
	}

	public EditorGameObject RemoveChild () {
		EditorGameObject obj = children [0];

		obj.gridIndex = new Vector2 (0f, 0f);
		children.Remove(obj);

        return obj;
	}
}
