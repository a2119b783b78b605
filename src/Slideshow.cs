using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public class Slideshow : MonoBehaviour
{
    public Texture[] images;
    public float fadeSpeed;
    public float imageTime;
    public string loadScene;
    public bool tapToSkip;
    int index;
    float alpha;
    float changeTime;
    float fadeTime;
    /// <summary>
    /// Starting at -1 lets the first NextImage call advance to image 0. With an empty images array,
    /// NextImage loads loadScene at once.
    /// </summary>
    public void Start()
    {
        index = -1;
        alpha = 0;
        NextImage();
    }
    public virtual void NextImage()
    {
        if (index >= images.Length - 1)
        {
            Application.LoadLevel(loadScene);
            return;
        }
        // With the defaults fadeSpeed 1 and imageTime 3, changeTime is now+3 and fadeTime is
        // now+1. That gives one second of fade-in and two of fade-out; fadeSpeed scales the fade-out.
        changeTime = Time.time + imageTime;
        fadeTime = changeTime - 2.0f / fadeSpeed;
        alpha = 0;
        index += 1;
    }
    public virtual void FinishImage()
    {
        // Fade-out starts now. The next image comes 1 / fadeSpeed seconds later.
        fadeTime = Time.time;
        changeTime = fadeTime + 1.0f / fadeSpeed;
    }
    public void Update()
    {
        if (alpha < 255.0f)
        {
            if (Time.time < fadeTime)
            {
                alpha = Mathf.Lerp(alpha, 1.0f, Time.deltaTime * fadeSpeed);
            }
        }
        if (Time.time >= fadeTime)
        {
            alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * fadeSpeed);
        }
        if (Time.time >= changeTime)
        {
            NextImage();
        }
        if (tapToSkip)
        {
            // Skipping only reacts before fadeTime, while the image is still fading in.
            if (Time.time <= fadeTime)
            {
                if (Input.anyKeyDown || Input.GetMouseButtonDown(0))
                {
                    FinishImage();
                }
                else
                {
                    foreach (Touch touch in Input.touches)
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            FinishImage();
                        }
                    }
                }
            }
        }
    }
    public void OnGUI()
    {
        Color color = GUI.color;
        color.a = alpha;
        GUI.color = color;
        // index is still -1 when an empty images array loads loadScene at once.
        if (index >= 0) GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), images[index]);
    }

    public Slideshow()
    {
        fadeSpeed = 1f;
        imageTime = 3f;
        tapToSkip = true;
    }
}
