/*
 * Runs a checkpoint lap race around a player truck and optional AI trucks, in a mode read from the
 * "RaceMode" preference. Awake builds the PlayerPrefs keys for records, and Start prepares racers,
 * waypoints and checkpoints for the chosen mode. Update then drives a state machine: a PreRace
 * countdown, a Racing phase that ticks clocks and ranks racers, and a PostRace results screen.
 * Throughout, it also resets AI trucks that stay slow too long. CheckpointHitByRacer advances each
 * RaceParticipant's checkpoint and lap state and leads into CompleteLap and FinishRace, which save
 * best lap, best race time and best rank.
 */
using System;
using UnityEngine;

[Serializable]
public class RaceManager : MonoBehaviour
{
	public Transform playerTruck;
	public AIcar_Script[] aiTrucks;
	public GameObject waypoints;
	/// <summary>
	/// Indexed by the AISkill preference, so exactly three entries are expected, one for each skill
	/// level 0 to 2.
	/// </summary>
	public float[] skillSpeedPercents;
	public float raceCountdown = 5.0f;
	public int numLaps = 3;
	public Checkpoint[] checkpoints;
	/// <summary>
	/// Sideways spacing of the AI starting slots in Race mode; Start overwrites this field while it
	/// places trucks.
	/// </summary>
	public float distanceBetweenRacers = 15.0f;
	public float stuckAiResetTime = 5.0f;

	public Rect timeDisplayRect = new Rect(0, 0, 150, 150);
	public TextFloaty textFloaty;
	public Texture2D[] positionTextures;

	private Moga_Input Input;
	private Moga_ControllerManager mogaControllerManager;

	private int buttonIndex = 0;
	private int lastHDir = 0;

	private bool firstFrame = true;
	private string[] buttonNames = { "Race Again", "Main Menu" };

	private RaceMode raceMode;
	private RaceState state;
	private Player_TRUCK_Script_01 playerTruckScript;
	private RaceParticipant playerRacer;
	private RaceParticipant[] aiRacers;
	private int numAiCars;
	private int aiSkill;
	private int numCheckpoints;
	private Waypoint[] allWaypoints;
	/// <summary>
	/// Seconds each AI truck has been slow without a break. The count goes back to 0 when the truck
	/// speeds up or after it is reset.
	/// </summary>
	private float[] aiStuckTimes;

	private float raceTime;
	private float bestRaceTime;
	private float bestLapTime;

	private string lapTimeKey;
	private string totalTimeKey;
	/// <summary>
	/// Set when this run beats the stored best, which adds the "NEW RECORD!" labels on the results
	/// screen.
	/// </summary>
	private bool lapRecord;
	private bool raceRecord;
	private string bestRankKey;

	private GUIScale guiScale;
	public GUISkin customSkin;

	public virtual void Awake()
	{
		// The keys depend on the scene index, and the total-time key also on the lap count: scene
		// 3 with 3 laps gives "BestLap3" and "BestTime3-3".
		lapTimeKey = "BestLap" + Application.loadedLevel.ToString();
		totalTimeKey = "BestTime" + Application.loadedLevel.ToString() + "-" + numLaps;

		allWaypoints = waypoints.GetComponentsInChildren<Waypoint>();

		if (skillSpeedPercents.Length != 3)
		{
			Debug.LogError("RaceManager expects 3 values for Skill Speed Percents. Found " + skillSpeedPercents.Length);
		}
		// GetInt returns 0 when the key is unset, which selects the first skill entry.
		aiSkill = PlayerPrefs.GetInt("AISkill");

		// Ranks are kept apart by scene, skill and lap count, for example "BestRank3-s1-3".
		bestRankKey = "BestRank" + Application.loadedLevel.ToString() + "-s" + aiSkill + "-" + numLaps;
	}

	public virtual void Start()
	{
		Input = (Moga_Input)this.gameObject.GetComponent(typeof(Moga_Input));

		Moga_Input.RegisterMogaController();

		GameObject mogaManager = GameObject.Find("MogaControllerManager");
		if (mogaManager == null) Debug.LogError("Unable to find MOGA Controller Manager!");
		else
		{
			mogaControllerManager = (Moga_ControllerManager)mogaManager.GetComponent("Moga_ControllerManager");
			if (mogaControllerManager == null) Debug.LogError("Player script can't find MogaControllerManager, but can find the object it's on...");
		}

		guiScale = (GUIScale)this.gameObject.GetComponentInChildren(typeof(GUIScale));

		raceMode = (RaceMode)PlayerPrefs.GetInt("RaceMode");

		numCheckpoints = checkpoints.Length;

		playerTruckScript = (Player_TRUCK_Script_01)playerTruck.GetComponentInChildren(typeof(Player_TRUCK_Script_01));
		if (!playerTruckScript) Debug.LogError("RaceManager is not able to find a player truck script.");
		playerRacer = (RaceParticipant)playerTruck.GetComponentInChildren(typeof(RaceParticipant));
		if (!playerRacer) Debug.LogError("RaceManager is not able to find a race participant on the player truck.");

		playerTruckScript.SetJoystickMode();

		state = RaceState.PreRace;

		// In the timed modes the player cannot drive until StartRace enables the script; in
		// FreeRide the player drives at once.
		if (raceMode == RaceMode.Race || raceMode == RaceMode.TimeTrial) playerTruckScript.enabled = false;

		numAiCars = aiTrucks.Length;

		// TimeTrial destroys each AI truck's parent and sets the count to 0. aiRacers and
		// aiStuckTimes then stay unallocated, and every loop bounded by numAiCars skips them.
		if (raceMode == RaceMode.TimeTrial)
		{
			for (int i = 0; i < numAiCars; i++) Destroy(aiTrucks[i].transform.parent.gameObject, 0.0f);
			numAiCars = 0;
		}

		if (raceMode == RaceMode.Race || raceMode == RaceMode.FreeRide)
		{
			aiRacers = new RaceParticipant[numAiCars];
			aiStuckTimes = new float[numAiCars];

			for (int i = 0; i < numAiCars; i++)
			{
				aiRacers[i] = (RaceParticipant)aiTrucks[i].gameObject.GetComponentInChildren(typeof(RaceParticipant));

				aiTrucks[i].SetSpeedPercent(skillSpeedPercents[aiSkill]);

				if (raceMode == RaceMode.Race)
				{
					// Each AI truck is offset along the player's right axis. The sign flips after
					// every truck, and the distance doubles after each left-right pair, so 15
					// gives the slots +15, -15, +30, -30, +60.
					aiTrucks[i].transform.position = playerTruck.transform.position + playerTruck.transform.right * distanceBetweenRacers;
					distanceBetweenRacers = -distanceBetweenRacers;
					if (distanceBetweenRacers > 0) distanceBetweenRacers *= 2;
					aiTrucks[i].transform.rotation = playerTruck.transform.rotation;

					// Grid trucks wait here until StartRace enables them. FreeRide AI trucks are
					// never disabled.
					aiTrucks[i].enabled = false;
				}
			}
		}

		if (raceMode != RaceMode.TimeTrial)
		{
			// Gives each AI truck a first target at the waypoint nearest its current, possibly
			// just moved, position.
			for (int i = 0; i < numAiCars; i++) GetClosestWaypoint(aiTrucks[i]);
		}

		if (raceMode == RaceMode.FreeRide)
		{
			for (int i = 0; i < numCheckpoints; i++)
				Destroy(checkpoints[i].gameObject, 0.0f);
		}
		else
		{
			for (int i = 0; i < numCheckpoints; i++)
				checkpoints[i].LightUp(false);

			playerRacer.raceTime = 0;
			playerRacer.lapTimes = new float[numLaps];

			for (int i = 0; i < numAiCars; i++)
			{
				aiRacers[i].raceTime = 0;
				aiRacers[i].lapTimes = new float[numLaps];
				aiStuckTimes[i] = 0;
			}

			for (int i = 0; i < numLaps; i++) playerRacer.lapTimes[i] = 0;

			// Infinity means no record yet, so any finished time beats it and FormatTime shows
			// dashes for it.
			if (PlayerPrefs.HasKey(lapTimeKey)) bestLapTime = PlayerPrefs.GetFloat(lapTimeKey);
			else bestLapTime = Mathf.Infinity;
			if (PlayerPrefs.HasKey(totalTimeKey)) bestRaceTime = PlayerPrefs.GetFloat(totalTimeKey);
			else bestRaceTime = Mathf.Infinity;
		}

		if (mogaControllerManager.isControllerConnected()) playerTruckScript.SetControls(false);
	}

	public virtual void Update()
	{
		if (raceMode != RaceMode.FreeRide)
		{
			//Run through update for current race state
			switch (state)
			{
				case RaceState.PreRace:
					PreRaceUpdate();
					break;
				case RaceState.Racing:
					RacingUpdate();
					if (raceMode == RaceMode.Race) DetermineRanks();
					break;
				case RaceState.PostRace:
					PostRaceUpdate();
					break;
			}
		}

		// The stuck check pauses only while Race-mode AI trucks sit disabled on the grid.
		if (!(raceMode == RaceMode.Race && state == RaceState.PreRace))
		{
			for (int i = 0; i < numAiCars; i++)
			{
				// A squared speed of 10 or less counts as slow, which is about 3.16 units per
				// second. With stuckAiResetTime at 5, five unbroken seconds below that speed reset
				// the truck and pick its nearest waypoint again.
				if (aiRacers[i].gameObject.rigidbody.velocity.sqrMagnitude <= 10)
				{
					aiStuckTimes[i] += Time.deltaTime;
					if (aiStuckTimes[i] >= stuckAiResetTime)
					{
						ResetTruck(aiRacers[i]);
						aiStuckTimes[i] = 0;
						GetClosestWaypoint(aiTrucks[i]);
					}
				}
				else
				{
					aiStuckTimes[i] = 0;
				}
			}
		}
	}

	public virtual string FormatTime(float time)
	{
		if (time == Mathf.Infinity) return "--:--.--";

		// Rounded to hundredths first, so 59.996 gives "1:00.00".
		time = Mathf.Round(time * 100) / 100.0f;
		// Example: 75.5 gives minutes 1, seconds 15, hundredths 50, so "1:15.50".
		int minutes = Mathf.FloorToInt(time / 60.0f);
		int seconds = Mathf.FloorToInt(time) % 60;
		int hundredths = (int)(Mathf.Round(time * 100) % 100.0f);

		string timeString = minutes.ToString();
		timeString += ":";
		if (seconds < 10) timeString += "0";
		timeString += seconds.ToString();
		timeString += ".";
		if (hundredths < 10) timeString += "0";
		timeString += hundredths.ToString();

		return timeString;
	}

	public virtual void OnGUI()
	{
		// The matrix and skin are set before the FreeRide return, so every later rectangle is in
		// the scaled GUI space.
		GUI.matrix = guiScale.GetGUIMatrix();
		GUI.skin = customSkin;

		if (raceMode == RaceMode.FreeRide) return;

		Rect areaRect;
		int i;

		// Player's Current Times

		areaRect = new Rect(timeDisplayRect.x + 10, timeDisplayRect.y + 20, timeDisplayRect.width - 20, 20);

		GUI.Box(timeDisplayRect, "Times");
		GUI.Label(areaRect, "Total: " + FormatTime(playerRacer.raceTime));

		areaRect.y += 20;

		for (i = 0; i < numLaps; i++)
		{
			GUI.Label(areaRect, "Lap " + (i + 1) + ": " + FormatTime(playerRacer.lapTimes[i]));

			areaRect.y += 20;
		}

		// Best Times

		areaRect = timeDisplayRect;
		// Places the best-times box so its right edge sits at x 800 in the scaled space.
		areaRect.x = 800 - timeDisplayRect.width;

		GUI.Box(areaRect, "Best Times");

		areaRect.x += 10;
		areaRect.y += 20;
		areaRect.width -= 20;
		areaRect.height = 20;

		GUI.Label(areaRect, numLaps + "-Lap Race Time:");

		areaRect.y += 20;

		GUI.Label(areaRect, "    " + FormatTime(bestRaceTime));

		areaRect.y += 20;

		GUI.Label(areaRect, "Lap Time:");

		areaRect.y += 20;

		GUI.Label(areaRect, "    " + FormatTime(bestLapTime));

		// Race results after completing the race

		if (state == RaceState.PostRace)
		{
			areaRect = new Rect(90, 150, 620, 160);

			string extraText = string.Empty;
			if (raceMode == RaceMode.Race)
			{
				// Any position other than 1 or 2 is shown as third place.
				if (playerRacer.position == 1) extraText = "  First Place!";
				else if (playerRacer.position == 2) extraText = "  Second Place!";
				else extraText = "  Third Place!";
			}

			GUI.Box(areaRect, "Race Results:" + extraText);

			areaRect.x += 50;
			areaRect.y += 20;
			areaRect.width -= 20;
			areaRect.height = 20;

			GUI.Label(areaRect, "Total Race Time: " + FormatTime(playerRacer.raceTime) + ((raceRecord) ? "     NEW RECORD!" : string.Empty));

			areaRect.y += 20;

			for (i = 0; i < numLaps; i++)
			{
				GUI.Label(areaRect, "Lap " + (i + 1) + ": " + FormatTime(playerRacer.lapTimes[i])
					+ ((lapRecord && playerRacer.lapTimes[i] == bestLapTime) ? "     NEW RECORD!" : string.Empty));

				areaRect.y += 20;
			}

			// With a controller connected, focus follows buttonIndex. This needs the names passed
			// to SetNextControlName below to match buttonNames.
			if (mogaControllerManager.isControllerConnected()) GUI.FocusControl(buttonNames[buttonIndex]);

			//Draw buttons and lay controls
			GUI.SetNextControlName(buttonNames[0]);
			if (GUI.Button(new Rect(areaRect.x, areaRect.y, areaRect.width * 0.35f, 50), buttonNames[0])) OnButtonSelected(0);

			GUI.SetNextControlName(buttonNames[1]);
			if (GUI.Button(new Rect(areaRect.x - 80 + areaRect.width * 0.65f, areaRect.y, areaRect.width * 0.35f, 50), buttonNames[1])) OnButtonSelected(1);
		}

		// Player's Current Position

		if (raceMode == RaceMode.Race)
		{
			areaRect = timeDisplayRect;
			areaRect.x += timeDisplayRect.width + 20;
			areaRect.y -= 20;

			// position stays 0 until DetermineRanks first runs, and the clamp maps 0 to the first
			// texture.
			GUI.Label(areaRect, positionTextures[Mathf.Max(playerRacer.position - 1, 0)]);
		}
	}

	/// <summary>
	/// Every racer starts at last place, numAiCars + 1, and each pair comparison lowers the
	/// winner's number by one. Example with two AI: the player beats ai0 and ai1 beats the player,
	/// then ai1 beats ai0, which gives ai1 1, player 2, ai0 3.
	/// </summary>
	public virtual void DetermineRanks()
	{
		int i;
		int j;

		playerRacer.position = numAiCars + 1;

		for (i = 0; i < numAiCars; i++)
		{
			aiRacers[i].position = numAiCars + 1;

			if (IsRacerAhead(playerRacer, aiRacers[i])) playerRacer.position--;
			else aiRacers[i].position--;
		}

		for (i = 0; i < numAiCars; i++)
		{
			for (j = i + 1; j < numAiCars; j++)
			{
				if (IsRacerAhead(aiRacers[i], aiRacers[j])) aiRacers[i].position--;
				else aiRacers[j].position--;
			}
		}
	}

	public virtual bool IsRacerAhead(RaceParticipant check, RaceParticipant other)
	{
		// Compares lap first, then the checkpoint last passed, then the checkpoint being aimed at.
		// Only on a full tie does it measure distance to that checkpoint.
		if (check.currentLap > other.currentLap) return true;
		else if (check.currentLap < other.currentLap) return false;
		else if (check.lastCheckpoint > other.lastCheckpoint) return true;
		else if (check.lastCheckpoint < other.lastCheckpoint) return false;
		else if (check.targetCheckpoint > other.targetCheckpoint) return true;
		else if (check.targetCheckpoint < other.targetCheckpoint) return false;
		else
		{
			//Compare distances from the next checkpoint
			GameObject checkpoint = checkpoints[check.targetCheckpoint].gameObject;
			// The checkpoint counts as a segment as wide as its X scale, centred on it along its
			// right axis. The nearer racer is ahead, and equal distances return false, so the
			// other racer wins the tie.
			float halfWidth = checkpoint.transform.lossyScale.x * 0.5f;
			Vector3 c0 = checkpoint.transform.position + (checkpoint.transform.right * halfWidth);
			Vector3 c1 = checkpoint.transform.position - (checkpoint.transform.right * halfWidth);
			float checkDist = DistanceSquaredFromPointToSegment(check.transform.position, c0, c1);
			float otherDist = DistanceSquaredFromPointToSegment(other.transform.position, c0, c1);
			return checkDist < otherDist;
		}
	}

	public virtual float DistanceSquaredFromPointToSegment(Vector3 point, Vector3 line0, Vector3 line1)
	{
		// Height is dropped, so the distance is measured on the XZ ground plane.
		Vector2 p = new Vector2(point.x, point.z);
		Vector2 l0 = new Vector2(line0.x, line0.z);
		Vector2 l1 = new Vector2(line1.x, line1.z);

		float lengthSquared = (l1 - l0).sqrMagnitude;

		if (lengthSquared == 0) return (p - l0).sqrMagnitude;

		// t is the projection of the point onto the segment, and values outside 0 to 1 clamp to
		// the nearer end. Example: segment (0,0) to (10,0) and point (5,3) give t = 0.5 and a
		// result of 9; point (-2,0) gives t = -0.2 and a result of 4.
		float t = Vector2.Dot(p - l0, l1 - l0) / lengthSquared;

		if (t < 0)
			return (l0 - p).sqrMagnitude;
		else if (t > 1)
			return (l1 - p).sqrMagnitude;
		else
			return ((l0 + t * (l1 - l0)) - p).sqrMagnitude;
	}

	public virtual void PreRaceUpdate()
	{
		float prevTime = raceCountdown;
		raceCountdown -= Time.deltaTime;

		// A floaty appears only when the rounded-up second changes. Starting from exactly 5, the
		// first one is "4", shown when the countdown drops from above 4 to 4 or less. "RACE!"
		// shows once the value reaches 0 or less.
		int secondsLeft = Mathf.CeilToInt(raceCountdown);
		if (secondsLeft != Mathf.CeilToInt(prevTime))
		{
			if (secondsLeft > 0) DoFloaty(secondsLeft.ToString(), playerRacer.transform.position);
			else DoFloaty("RACE!", playerRacer.transform.position);
		}

		if (raceCountdown <= 0) StartRace();
	}

	public virtual void RacingUpdate()
	{
		//Update clocks
		raceTime += Time.deltaTime;
		playerRacer.raceTime += Time.deltaTime;
		// The index stays in range because FinishRace switches to PostRace in the same step that
		// makes currentLap equal to numLaps.
		playerRacer.lapTimes[playerRacer.currentLap] += Time.deltaTime;

		for (int i = 0; i < numAiCars; i++)
		{
			// AI clocks stop after the final lap, so lapTimes is never read past its end.
			if (aiRacers[i].currentLap < numLaps)
			{
				aiRacers[i].raceTime += Time.deltaTime;
				aiRacers[i].lapTimes[aiRacers[i].currentLap] += Time.deltaTime;
			}
		}
	}

	public virtual void PostRaceUpdate()
	{
		// Input is ignored on the first PostRace frame.
		if (firstFrame)
		{
			firstFrame = false;
		}
		else
		{
			float hDir = Moga_Input.GetAxis("P1 Horizontal");
			if (hDir != 0) hDir = Mathf.Sign(hDir); /*on the off chance they've chosen by DPad, set to 1 or -1*/

			// Stick moves trigger only when the direction changes from the last frame, so holding
			// the stick moves the selection once: -1 after 0 moves left, then -1 after -1 does
			// nothing.
			if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button4) || (hDir < 0 && lastHDir >= 0) || UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow)) OnControllerLeft();
			if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button5) || (hDir > 0 && lastHDir <= 0) || UnityEngine.Input.GetKeyDown(KeyCode.RightArrow)) OnControllerRight();
			if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button14)) OnButtonSelected(buttonIndex);

			lastHDir = (int)hDir;
		}
	}

	public virtual void StartRace()
	{
		int i;

		state = RaceState.Racing;

		playerTruckScript.enabled = true;

		if (raceMode == RaceMode.Race)
		{
			for (i = 0; i < numAiCars; i++) aiTrucks[i].enabled = true;
		}

		// Target and last are both 0, so crossing checkpoint 0 for the first time is not a lap,
		// and ResetTruck only turns the truck upright in place.
		playerRacer.currentLap = 0;
		playerRacer.targetCheckpoint = 0;
		playerRacer.lastCheckpoint = 0;

		checkpoints[0].LightUp(true);

		for (i = 0; i < numAiCars; i++)
		{
			aiRacers[i].currentLap = 0;
			aiRacers[i].targetCheckpoint = 0;
			aiRacers[i].lastCheckpoint = 0;
		}
	}

	public virtual void CompleteLap(RaceParticipant racer)
	{
		// AI trucks may keep lapping past numLaps; this guard, and the player check coming first
		// below, keep lapTimes indexing in range.
		if (racer.currentLap < numLaps)
			DoFloaty(FormatTime(racer.lapTimes[racer.currentLap]), racer.transform.position);

		// Runs before currentLap is incremented, so it reads the lap just finished.
		if (racer == playerRacer && playerRacer.lapTimes[playerRacer.currentLap] < bestLapTime)
		{
			bestLapTime = playerRacer.lapTimes[playerRacer.currentLap];
			PlayerPrefs.SetFloat(lapTimeKey, bestLapTime);
			lapRecord = true;
		}

		racer.currentLap++;

		if (racer == playerRacer && racer.currentLap == numLaps) FinishRace();
	}

	public virtual void FinishRace()
	{
		state = RaceState.PostRace;

		if (playerRacer.raceTime < bestRaceTime)
		{
			bestRaceTime = playerRacer.raceTime;
			PlayerPrefs.SetFloat(totalTimeKey, bestRaceTime);
			raceRecord = true;
		}

		checkpoints[playerRacer.targetCheckpoint].LightUp(false);

		if (raceMode == RaceMode.Race)
		{
			// Saves the rank when none is stored or when this position is a lower, better number.
			if (!(PlayerPrefs.HasKey(bestRankKey) && playerRacer.position >= PlayerPrefs.GetInt(bestRankKey)))
			{
				PlayerPrefs.SetInt(bestRankKey, playerRacer.position);
			}
		}

		// Deactivating every truck stops all driving once the results screen is up.
		playerRacer.transform.gameObject.SetActive(false);
		for (int i = 0; i < numAiCars; i++) aiRacers[i].transform.gameObject.SetActive(false);
	}

	public virtual void CheckpointHitByRacer(Checkpoint other, RaceParticipant racer)
	{
		if (state != RaceState.Racing) return;

		// Only the expected next checkpoint counts, so a skipped or repeated checkpoint changes
		// nothing.
		if (other != checkpoints[racer.targetCheckpoint]) return;

		// Example with 4 checkpoints: last 3 and target 0 completes a lap, and afterwards last is
		// 0 and target is 1.
		if (racer.targetCheckpoint == 0 && racer.lastCheckpoint == numCheckpoints - 1) CompleteLap(racer);

		racer.lastCheckpoint = racer.targetCheckpoint;
		racer.targetCheckpoint = (racer.targetCheckpoint + 1) % numCheckpoints;

		// FinishRace may have switched the state during CompleteLap above. Checking again keeps
		// the next checkpoint unlit after the finish.
		if (racer == playerRacer && state == RaceState.Racing)
		{
			checkpoints[playerRacer.lastCheckpoint].LightUp(false);
			checkpoints[playerRacer.targetCheckpoint].LightUp(true);
		}
	}

	public virtual void DoFloaty(string message, Vector3 position)
	{
		if (textFloaty)
		{
			// The floaty spawns facing the camera and takes its colour from the prefab's
			// TextColor; without a prefab or TextMesh nothing is shown.
			TextFloaty textobj = (TextFloaty)Instantiate(textFloaty, position, Camera.main.transform.rotation);
			TextMesh textmesh = (TextMesh)textobj.GetComponent(typeof(TextMesh));
			if (textmesh)
			{
				textmesh.text = message;
				textmesh.renderer.material.color = textFloaty.TextColor;
			}
		}
	}

	public virtual void ResetPlayerTruck()
	{
		ResetTruck(playerRacer);
	}

	public virtual void ResetTruck(RaceParticipant racer)
	{
		// In FreeRide, before the first checkpoint is passed (last equals target) or after the
		// race, the truck is only turned upright with its heading kept. Otherwise it moves to its
		// last checkpoint.
		if (raceMode == RaceMode.FreeRide || racer.lastCheckpoint == racer.targetCheckpoint || state == RaceState.PostRace)
			racer.gameObject.rigidbody.transform.rotation = Quaternion.Euler(0, racer.gameObject.rigidbody.transform.eulerAngles.y, 0);
		else
		{
			// Set on the transform at once, so that GetClosestWaypoint reads the new position.
			racer.gameObject.rigidbody.transform.position = checkpoints[racer.lastCheckpoint].transform.position;
			racer.gameObject.rigidbody.transform.rotation = checkpoints[racer.lastCheckpoint].transform.rotation;
		}

		// Clearing all motion stops the truck from carrying old speed or spin into its new pose.
		racer.gameObject.rigidbody.velocity = Vector3.zero;
		racer.gameObject.rigidbody.angularVelocity = Vector3.zero;
		racer.gameObject.rigidbody.inertiaTensorRotation = Quaternion.identity;
	}

	public virtual void GetClosestWaypoint(AIcar_Script truck)
	{
		Waypoint current = null;
		float closestSquaredDistance = Mathf.Infinity;

		float currentSquaredDistance;
		Vector3 delta;

		// A linear scan by squared distance keeps the nearest waypoint; earlier waypoints win
		// ties.
		for (int i = 0; i < allWaypoints.Length; i++)
		{
			delta = allWaypoints[i].transform.position - truck.transform.position;
			currentSquaredDistance = delta.sqrMagnitude;

			if (currentSquaredDistance < closestSquaredDistance)
			{
				closestSquaredDistance = currentSquaredDistance;
				current = allWaypoints[i];
			}
		}

		truck.next = current;
		truck.destination = current.GetPointInRadius();
	}

	public virtual void OnButtonSelected(int button)
	{
		switch (button)
		{
			case 0: // Race again
				// Reloads the current scene, so the race starts again from Awake and Start.
				Application.LoadLevel(Application.loadedLevel);
				break;
			case 1: // Main menu
				Application.LoadLevel("menuScene");
				break;
		}
	}

	public virtual void OnControllerLeft()
	{
		// buttonIndex is kept between 0 and 1 by ignoring moves past either end.
		switch (buttonIndex)
		{
			case 0:
				// Do nothing - race again is left most button
				break;
			case 1:
				buttonIndex--;
				break;
		}
	}

	public virtual void OnControllerRight()
	{
		switch (buttonIndex)
		{
			case 0:
				buttonIndex++;
				break;
			case 1:
				// Do nothing - main menu is right most button
				break;
		}
	}

	// Required by UnityScript
	public virtual void Main()
	{
	}
}

/// <summary>
/// Saved as "RaceMode": menuScript saves 0 for free ride.
/// </summary>
public enum RaceMode { FreeRide, TimeTrial, Race }

/// <summary>
/// The race moves forward only, from PreRace through Racing to PostRace, and the state is set in
/// Start, StartRace and FinishRace.
/// </summary>
public enum RaceState { PreRace, Racing, PostRace }
