using UnityEngine;

public class UIPanelAwake : MonoBehaviour
{
}
