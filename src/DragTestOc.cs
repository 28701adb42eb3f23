using UnityEngine;

/// <summary>
/// Added by TestPreOC to its test roles; nothing calls it.
/// </summary>
public class DragTestOc : MonoBehaviour {
}
