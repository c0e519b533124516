using UnityEngine;

/// <summary>
/// The on-screen stick: the finger's offset from its centre in radii, within length 1, and zero
/// while no finger is down.
/// </summary>
public class JoyStick : MonoBehaviour {
	public float radius;

	public Vector2 GetPosition () {
		if (!Input.GetMouseButton (0)) {
			return Vector2.zero;
		}
		Vector3 offset = (Input.mousePosition - transform.position) / radius;
		return Vector2.ClampMagnitude (new Vector2 (offset.x, offset.y), 1);
	}
}
