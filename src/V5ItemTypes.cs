/*
 * Lists the item types; Enemy is the only one.
 */
using UnityEngine;

public enum V5ItemTypes {
    Enemy
}
