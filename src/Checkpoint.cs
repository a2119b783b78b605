/*
 * Passes every racer that enters this trigger to the RaceManager, which Start looks up by object
 * name. LightUp switches the material between the active and inactive colors.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public class Checkpoint : MonoBehaviour
{
    RaceManager raceManager;
    public Color activeColor;
    public Color inactiveColor;
    public void Start()
    {
        GameObject raceManagerObject = GameObject.Find("RaceManager");
        if (raceManagerObject) raceManager = (RaceManager)raceManagerObject.GetComponent(typeof(RaceManager));
        if (!raceManager)
        {
            Debug.LogError("Checkpoint " + this.name + " could not find RaceManager!");
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        // The participant must sit on the collider's own object or a child of it. Colliders
        // without one are ignored.
        RaceParticipant racer = other.gameObject.GetComponentInChildren(typeof(RaceParticipant)) as RaceParticipant;
        if (!racer)
        {
            return;
        }
        raceManager.CheckpointHitByRacer(this, racer);
    }
    public virtual void LightUp(bool light)
    {
        if (light)
        {
            renderer.material.color = activeColor;
        }
        else
        {
            renderer.material.color = inactiveColor;
        }
    }
}
