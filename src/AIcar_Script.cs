using UnityEngine;

/// <summary>
/// Drives an AI truck around the course: it steers toward destination, a point near its next
/// waypoint, at its skill's share of the maximum torque, and moves on to the waypoint after it on
/// arrival. RaceManager hands it its first waypoint and keeps it disabled during a countdown.
/// </summary>
[System.Serializable]
public class AIcar_Script : MonoBehaviour
{
	public Waypoint next;
	public Vector3 destination;

	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public WheelCollider backLeftWheel;
	public WheelCollider backRightWheel;
	public float maxSteerAngle = 30.0f;
	public float maxTorque = 50.0f;

	private float speedPercent = 100.0f;

	public virtual void SetSpeedPercent(float percent)
	{
		speedPercent = percent;
	}

	public virtual void Update()
	{
		// In time trial the trucks get no waypoint before they are removed.
		if (!next) return;

		// Arrival counts on the ground: within the waypoint's radius of destination on x and z.
		if (GroundOffset().sqrMagnitude <= next.radius * next.radius)
		{
			next = next.next;
			destination = next.GetPointInRadius();
		}

		// The dot with the truck's right is positive when destination lies to its right.
		float steer = maxSteerAngle * Vector3.Dot(transform.right, GroundOffset().normalized);
		frontLeftWheel.steerAngle = steer;
		frontRightWheel.steerAngle = steer;

		float torque = maxTorque * speedPercent / 100.0f;
		frontLeftWheel.motorTorque = torque;
		frontRightWheel.motorTorque = torque;
		backLeftWheel.motorTorque = torque;
		backRightWheel.motorTorque = torque;
	}

	private Vector3 GroundOffset()
	{
		Vector3 offset = destination - transform.position;
		offset.y = 0;
		return offset;
	}
}
