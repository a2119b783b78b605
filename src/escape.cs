/*
 * Loads the menuScene level on any frame in which the Escape key is held.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public class escape : MonoBehaviour
{
    public void Update()
    {
        if (UnityEngine.Input.GetKey("escape"))
        {
            UnityEngine.Application.LoadLevel("menuScene");
        }
    }
}
