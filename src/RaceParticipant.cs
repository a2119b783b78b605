/*
 * Holds one racer's progress, which RaceManager writes and reads: checkpoint indices, lap, timers
 * and rank, all hidden in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class RaceParticipant : MonoBehaviour
{
	[HideInInspector]
	public int targetCheckpoint;
	[HideInInspector]
	public int lastCheckpoint;
	[HideInInspector]
	public int currentLap;
	[HideInInspector]
	public float raceTime;
	[HideInInspector]
	public float[] lapTimes;
	[HideInInspector]
	public int position;

	// Required by UnityScript
	public virtual void Main()
	{
	}
}
