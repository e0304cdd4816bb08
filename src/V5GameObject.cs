/*
 * Holds an item type with the base and decor sprites that show it.
 */
using UnityEngine;
using System.Collections.Generic;

public class V5GameObject : MonoBehaviour {

	public SpriteRenderer baseSprite;
	public List<SpriteRenderer> decorSprites;

	public V5ItemTypes itemType;
}
