/*
 * Shows the player's remaining hearts on the HUD and plays a one-shot animation when the count
 * changes, then removes itself. Start attaches the object under the HUD group, shows
 * Game_Controller_Script.HeartsLeft and sets the icon to sprite frame 35. Each Update reads two
 * static flags set from outside: ChangeIt advances the animation one step, and DestroyIt destroys
 * the object. The animation is a state machine in HeartStatus: scale the icon up, play sprite
 * frames 35 to 63, show the new count, scale back down, commit HeartsLeft, wait two seconds, then
 * raise DestroyIt for the next Update.
 */
using System;
using UnityEngine;

[Serializable]
public class Current_Hearts_Script : MonoBehaviour
{
    [NonSerialized]
    public static bool DestroyIt;
    [NonSerialized]
    public static bool ChangeIt;
    private Material Heart_Charge_mat;
    private TextMesh Current_Hearts_Text;
    /// <summary>
    /// Kept as a float so small per-frame advances add up; it is cast to int when a frame is
    /// chosen.
    /// </summary>
    private float heartFrame;
    private float Curr_Lerp_ISin_Val;
    private float Curr_Lerp_Val;
    private float moveTime;
    /// <summary>
    /// Steps 0 to 4 of the animation; -1 matches no branch, so updateHearts does nothing more once
    /// finished.
    /// </summary>
    private int HeartStatus;
    public Current_Hearts_Script()
    {
        this.heartFrame = 35;
    }
    static Current_Hearts_Script()
    {
    }
    public void Start()
    {
        this.Heart_Charge_mat = transform.Find("Current_Hearts_Icon").renderer.material;
        this.Current_Hearts_Text = transform.Find("Current_Hearts").GetComponent(typeof(TextMesh)) as TextMesh;
        this.Current_Hearts_Text.text = string.Empty + Game_Controller_Script.HeartsLeft;
        // With an 8x8 sheet, frame 35 is column 34 % 8 = 2 and row 34 / 8 = 4, counted from the
        // top-left.
        SetFrameInSpriteSheet(8, 8, 35, this.Heart_Charge_mat);
        transform.parent = GameObject.Find("HUD_Main_Group").transform;
        transform.localPosition = new Vector3(-85, 30, -25);
        transform.localEulerAngles = new Vector3(0, 0, 0);
        transform.localScale = new Vector3(3, 3, 1);
    }
    public void Update()
    {
        if (Current_Hearts_Script.DestroyIt)
        {
            Current_Hearts_Script.ChangeIt = false;
            Current_Hearts_Script.DestroyIt = false;
            // Destroy only takes effect at the end of the frame, so the object is first moved out
            // of view.
            Vector3 position = transform.localPosition;
            position.y = 1000f;
            transform.localPosition = position;
            GameObject.Destroy(gameObject);
        }
        if (Current_Hearts_Script.ChangeIt) updateHearts();
    }
    private void SetFrameInSpriteSheet(int numberOfFramesX, int numberOfFramesY, int FrameNumber, Material Input_Mat)
    {
        // Worked for frame 35: width 0.125, offsetX = 2 * 0.125 = 0.25, offsetY = 4 * 0.125 +
        // 0.125 = 0.625, flipped below to 0.375 because texture V runs bottom-up.
        float frameWidth = 1f / numberOfFramesX;
        float frameHeight = 1f / numberOfFramesY;
        float offsetX = (FrameNumber - 1) % numberOfFramesX * frameWidth;
        float offsetY = Mathf.Floor((FrameNumber - 1) / numberOfFramesX) * frameHeight + frameHeight;
        Input_Mat.mainTextureScale = new Vector2(frameWidth, frameHeight);
        // mainTextureOffset returns a copy, so it is read, changed and assigned back.
        Vector2 offset = Input_Mat.mainTextureOffset;
        offset.x = offsetX;
        Input_Mat.mainTextureOffset = offset;
        offsetY = 1 - offsetY;
        Vector2 mainTextureOffset = Input_Mat.mainTextureOffset;
        mainTextureOffset.y = offsetY;
        Input_Mat.mainTextureOffset = mainTextureOffset;
    }
    private void updateHearts()
    {
        int heartsUpdate = Game_Controller_Script.HeartsUpdate;
        // This local shadows the component's transform, so the scaling below touches only the icon
        // child.
        Transform transform = this.transform.Find("Current_Hearts_Icon");
        if (this.HeartStatus == 0)
        {
            this.Curr_Lerp_ISin_Val = 0;
            this.moveTime = Time.time;
            this.HeartStatus = 1;
        }
        else
        {
            if (this.HeartStatus == 1)
            {
                // The icon lerps from its current scale toward 1.3 by sin(2 × elapsed); the step
                // ends once 2 × elapsed passes 1.3, about 0.65 s.
                this.Curr_Lerp_ISin_Val = (Time.time - this.moveTime) * 2;
                this.Curr_Lerp_Val = Mathf.Sin(this.Curr_Lerp_ISin_Val);
                float scaleUp = Mathf.Lerp(transform.localScale.x, 1.3f, this.Curr_Lerp_Val);
                Vector3 localScale = transform.localScale;
                localScale.x = scaleUp;
                transform.localScale = localScale;
                // Y copies X so the icon grows evenly.
                float scaleUpX = transform.localScale.x;
                Vector3 localScale2 = transform.localScale;
                localScale2.y = scaleUpX;
                transform.localScale = localScale2;
                if (this.Curr_Lerp_ISin_Val > 1.3f)
                {
                    this.HeartStatus = 2;
                    this.Curr_Lerp_ISin_Val = 0;
                    this.moveTime = Time.time;
                    this.heartFrame = 35;
                }
            }
            else
            {
                if (this.HeartStatus == 2)
                {
                    // At 14 frames per second, 35 to 63 takes about 2 seconds.
                    SetFrameInSpriteSheet(8, 8, (int)this.heartFrame, this.Heart_Charge_mat);
                    this.heartFrame += Time.deltaTime * 14;
                    if (this.heartFrame >= 63)
                    {
                        // The text shows the new count only when the charge frames end.
                        this.Current_Hearts_Text.text = string.Empty + heartsUpdate;
                        this.heartFrame = 35;
                        SetFrameInSpriteSheet(8, 8, (int)this.heartFrame, this.Heart_Charge_mat);
                        this.Curr_Lerp_ISin_Val = 0;
                        this.moveTime = Time.time;
                        this.HeartStatus = 3;
                    }
                }
                else
                {
                    if (this.HeartStatus == 3)
                    {
                        // Ends once 2 × elapsed passes 1.54, about 0.77 s, where sin is nearly 1;
                        // the scale is then set to exactly 1.
                        this.Curr_Lerp_ISin_Val = (Time.time - this.moveTime) * 2;
                        this.Curr_Lerp_Val = Mathf.Sin(this.Curr_Lerp_ISin_Val);
                        float scaleDown = Mathf.Lerp(transform.localScale.x, 1f, this.Curr_Lerp_Val);
                        Vector3 localScale3 = transform.localScale;
                        localScale3.x = scaleDown;
                        transform.localScale = localScale3;
                        float scaleDownX = transform.localScale.x;
                        Vector3 localScale4 = transform.localScale;
                        localScale4.y = scaleDownX;
                        transform.localScale = localScale4;
                        // Frame 64 is the bottom-right cell: offsets 0.875 and 0.
                        SetFrameInSpriteSheet(8, 8, 64, this.Heart_Charge_mat);
                        if (this.Curr_Lerp_ISin_Val > 1.54f)
                        {
                            transform.localScale = new Vector3(1f, 1f, 1f);
                            this.HeartStatus = 4;
                            this.Curr_Lerp_ISin_Val = 0;
                            this.moveTime = Time.time;
                            // HeartsLeft takes the new value only after the shrink finishes.
                            Game_Controller_Script.HeartsLeft = heartsUpdate;
                        }
                    }
                    else
                    {
                        // After a 2-second hold this sets DestroyIt, so the next Update removes
                        // the object.
                        if (this.HeartStatus == 4 && Time.time - this.moveTime >= 2f)
                        {
                            Current_Hearts_Script.ChangeIt = false;
                            Current_Hearts_Script.DestroyIt = true;
                            this.HeartStatus = -1;
                        }
                    }
                }
            }
        }
        Game_Controller_Script.HeartsUpdate = heartsUpdate;
    }
}
