/*
 * At Start, applies stored suspension distance, spring and damper to this object's WheelCollider,
 * keeping the collider's own values where no key exists.
 */
using UnityEngine;

public class WheelSettings : MonoBehaviour
{
	WheelCollider wheel;
	
	void  Start ()
	{
		wheel = (WheelCollider)GetComponent(typeof(WheelCollider));
		if(wheel){
			wheel.suspensionDistance = PlayerPrefs.GetFloat(wheel.name + "Distance", wheel.suspensionDistance);
			// suspensionSpring is a struct, so it is copied, edited and assigned back.
			JointSpring temp = wheel.suspensionSpring;
			temp.spring = PlayerPrefs.GetFloat(wheel.name + "Spring", wheel.suspensionSpring.spring);
			temp.damper = PlayerPrefs.GetFloat(wheel.name + "Damper", wheel.suspensionSpring.damper);
			wheel.suspensionSpring = temp;
		}
	}
}
