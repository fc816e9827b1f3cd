/*
 * Plain data holder for a sticker: three float coordinates and an integer frame, without
 * behaviour.
 */
using UnityEngine;

public class StickerData
{
    public float x, y, z;
    public int frame;
}
