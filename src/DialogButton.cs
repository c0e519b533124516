using UnityEngine;

/// <summary>
/// The jump button's type.
/// </summary>
public class DialogButton : MonoBehaviour {
}
