/*
 * Base for placed editor objects; Cell sets gridIndex on add and zeroes it on removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditorGameObject : MonoBehaviour {

	public SpriteRenderer baseSprite;
	public List<SpriteRenderer> decorSprites;

	public V5ItemTypes itemType;

	[SerializeField]
	public Vector2 gridIndex;

}
