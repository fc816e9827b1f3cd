/*
 * Plain record pairing a finger id and 2D position with a source UnityInputDetectorBehaviour
 * reference.
 */
using UnityEngine;

public class UnityInputDetectorTouch
{
    public int fingerId;
    public Vector2 position;
    public UnityInputDetectorBehaviour source;
}
