using UnityEngine;

/// <summary>
/// A point of the AI trucks' course; each waypoint's next is set in the scene, and they form a loop.
/// </summary>
[System.Serializable]
public class Waypoint : MonoBehaviour
{
	public Waypoint next;
	public float radius = 5.0f;

	/// <summary>
	/// A random point on the ground within radius of this waypoint.
	/// </summary>
	public virtual Vector3 GetPointInRadius()
	{
		Vector2 offset = Random.insideUnitCircle * radius;
		return transform.position + new Vector3(offset.x, 0, offset.y);
	}
}
