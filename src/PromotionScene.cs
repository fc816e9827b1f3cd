using UnityEngine;

/// <summary>
/// Only looked up by type; it has no behaviour of its own.
/// </summary>
public class PromotionScene : MonoBehaviour {
}
