/*
 * Serializable catalogue entry; V5Enemies.CreateNew reads its prefab and type.
 */
using UnityEngine;

[System.Serializable]
public class V5Item {
	public GameObject prefab;
	public Sprite sprite;
	public Vector2 dimensions;
	public V5ItemTypes type;
}
