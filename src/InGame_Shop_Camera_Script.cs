/*
 * Tilts the in-game shop view with device tilt, or with the mouse position in the editor. Each
 * frame it eases toward a base rotation of (16, -15, 0) plus a clamped offset. On start, it widens
 * the shop camera's field of view on narrow screens.
 */
using System;
using UnityEngine;
[Serializable]
public class InGame_Shop_Camera_Script : MonoBehaviour
{
    public InGame_Shop_Camera_Script()
    {
        shopFovInt = 29f;
    }
    
    public virtual void Start()
    {
        PreviousRot = new Vector3(16f, -15f, 0.0f);
        shopFovInt = 29f;
        SetScreenResolution();
    }
    
    public virtual void SetScreenResolution()
    {
        float sw = Screen.width;
        float sh = Screen.height;
        // Example: a 4:3 screen gives (1.333 / 1.5 − 1) × 4 ≈ −0.444, so the field of view becomes
        // 29 + 2.22 ≈ 31.2. Ratios of 1.43 or more leave the camera's field of view untouched.
        float swsh = (sw / sh) / 1.5f;
        swsh--;
        swsh *= 4f;
        if ((sw / sh) >= 1.43f)
            return;
        (transform.Find("Main Camera").GetComponent(typeof(Camera)) as Camera).fieldOfView = shopFovInt - (swsh * 5);
    }
    
    public virtual void Update()
    {
        SetCameraRotation();
    }
    
    public virtual void SetCameraRotation()
    {
        float V = 0;
        float H = 0;
        float direction = 1f;
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            direction = -1f;
        }
        else
        {
            direction = 1f;
        }
        if (Application.isEditor)
        {
            V = ((Input.mousePosition.x - (Screen.width / 2f)) / (Screen.width / 2f));
            H = ((Input.mousePosition.y - (Screen.height / 2f)) / (Screen.height / 2f));
        }
        else
        {
            V = direction * Input.acceleration.y * 5f;
            H = Input.acceleration.x * 5f;
        }
        V *= 2.5f;
        H = Mathf.Clamp(H, -0.2f, 0.2f);
        H = 0f;
        V = Mathf.Clamp(V, -1.5f, 1.5f);
        // Lerping by deltaTime × 2 covers only a fraction of the gap each frame, which smooths the
        // motion.
        this.transform.localEulerAngles = Vector3.Lerp(PreviousRot, (new Vector3(16f, -15f, 0.0f)) + new Vector3(H * 1f, V * 1f, 0.0f), Time.deltaTime * 2f);
        PreviousRot = this.transform.localEulerAngles;
        // localEulerAngles returns 0 to 360. Mapping to -180 to 180 stops the next lerp toward -15
        // from sweeping the long way round; for example, 345 becomes -15.
        if (PreviousRot.x > 180f)
        {
            PreviousRot.x = PreviousRot.x - 360f;
        }
        if (PreviousRot.y > 180f)
        {
            PreviousRot.y = PreviousRot.y - 360f;
        }
    }
    
    public virtual void Main()
    {
    }
    
    private Vector3 PreviousRot;
    
    public float shopFovInt;
}
