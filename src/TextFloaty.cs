/*
 * A short-lived text marker that destroys itself after LifeSpan seconds. Each frame it moves
 * toward the main camera at FloatRate units per second and copies the camera's rotation.
 */
using UnityEngine;

[System.Serializable]
public class TextFloaty : MonoBehaviour
{
	public Color TextColor = Color.red;
	public float FloatRate = 10.0f;
	public float LifeSpan = 1.0f;

	public virtual void Awake()
	{
		Destroy(this.gameObject, LifeSpan);
	}

	public virtual void Update()
	{
		this.transform.localPosition += (Camera.main.transform.position - this.transform.position).normalized * Time.deltaTime * FloatRate;
		this.transform.rotation = Camera.main.transform.rotation;
	}

	// Required by UnityScript
	public virtual void Main()
	{
	}
}
