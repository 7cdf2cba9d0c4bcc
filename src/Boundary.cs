/*
 * Holds the X and Z limits of a rectangle, editable in the inspector.
 */
using UnityEngine;

[System.Serializable] public class Boundary
{
    public float xMin, xMax, zMin, zMax;
}
