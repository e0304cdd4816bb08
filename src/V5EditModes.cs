/*
 * Lists the editor modes; Place is the only one.
 */
using UnityEngine;

public enum V5EditModes {
    Place
}
