using UnityEngine;

/// <summary>
/// Marks the object the in-game camera shake moves.
/// </summary>
public class InGameShake : MonoBehaviour
{
}
