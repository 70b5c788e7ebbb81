/*
 * Moves the main-menu camera rig between five menu views indexed 0 to 4. Each view has a group
 * position and rotation plus a camera local position, rotation and field of view, held in parallel
 * arrays. MenuStatus drives Update: 0 lets the rig sway with tilt or mouse around the current
 * view, and 1 plays a transition started by CameraMove_Setup. After arriving at view 0 it becomes
 * -1, so neither runs. During transitions, floor and halo materials fade and the blue halo moves
 * between two stored poses. Menu_UI_Script hears CamMoveFinished once the move is mostly done and
 * CamMoveActualFinished when it snaps to the target.
 */
using System;
using UnityEngine;
[Serializable]
public class Menu_Camera_Script : MonoBehaviour
{
    public Menu_Camera_Script()
    {
        // CurrentMenu 1 is the view where SetInitialCamPos first places the camera.
        CurrentMenu = 1;
        NextMenu = 1;
        CamMove_Speed = 0.7f;
        shopFovInt = 29f;
    }
    
    public virtual void Start()
    {
        // Every view shares the same group position, so between views the group only rotates while
        // the camera offset under it changes.
        FinalGroup_T = new Vector3[]{
            new Vector3(5f, 1.7f, -2f), 
            new Vector3(5f, 1.7f, -2f), 
            new Vector3(5f, 1.7f, -2f), 
            new Vector3(5f, 1.7f, -2f), 
            new Vector3(5f, 1.7f, -2f)};
        FinalGroup_R = new Vector3[]{
            new Vector3(0.0f, 135f, 0.0f), 
            new Vector3(0.0f, 0.0f, 0.0f), 
            new Vector3(16f, -15f, 0.0f), 
            new Vector3(0.0f, 135f, 0.0f), 
            new Vector3(16f, -15f, 0.0f)};
        FinalCam_T = new Vector3[]{
            new Vector3(0.8564672f, 5.699635f, 11.75209f), 
            new Vector3(0.0f, 5f, 18f), 
            new Vector3(4.4f, 4.7f, 16f), 
            new Vector3(0.8575497f, 5.7f, 11.7518f), 
            new Vector3(0.7f, 4.7f, 16f)};
        FinalCam_R = new Vector3[]{
            new Vector3(7f, 185f, 0.0f), 
            new Vector3(15f, 180f, 0.0f), 
            new Vector3(15f, 180f, 0.0f), 
            new Vector3(7f, 185f, 0.0f), 
            new Vector3(15f, 180f, 0.0f)};
        // The Ipad flag selects wider fields of view for views 1, 2 and 3.
        if (Game_Controller_Script.Ipad)
        {
            FinalCam_FOV = new float[]{65f, 31f, 33f, 70f, 31f};
        }
        else
        {
            FinalCam_FOV = new float[]{65f, 29f, 29f, 65f, 29f};
        }
        PreviousRot = new Vector3(0.0f, 0.0f, 0.0f);
        Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
        Menu_UI_Script_H = GameObject.Find("Menu_UI_GO").GetComponent(typeof(Menu_UI_Script)) as Menu_UI_Script;
        Cam_T = transform.Find("Main Camera");
        Cam_cam = Cam_T.camera;
        Floor_R = GameObject.Find("GenericMenu/M_Base").renderer;
        Halo_Blue_T = GameObject.Find("GenericMenu/M_Halo_Blue").transform;
        Halo_Blue_R = Halo_Blue_T.renderer;
        Halo_Yellow_R = GameObject.Find("GenericMenu/M_Halo_Yellow").renderer;
        HB_S_T = new Vector3(4.585147f, 0.5488488f, -4.754106f);
        HB_S_R = new Vector3(345.3006f, 262.7366f, 72.98497f);
        HB_S_S = new Vector3(-1.108899f, -1.230894f, -0.7634826f);
        HB_F_T = new Vector3(5.4f, 1f, -2.608052f);
        HB_F_R = new Vector3(279.1635f, 297.1419f, 50.16051f);
        HB_F_S = new Vector3(-0.82f, -0.7089198f, -1.05f);
        // Scales the speed so the sine reaches its peak at a time factor of π/2: 0.7 × π/2 ≈
        // 1.0996 per second. A transition that ends at 1.56 therefore lasts about 1.42 seconds.
        CamMove_Speed = (CamMove_Speed * Mathf.PI) / 2f;
        SetInitialCamPos();
        // shopFovInt must be read from view 2 before SetScreenResolution, which overwrites only
        // that entry with the ratio-adjusted value.
        shopFovInt = FinalCam_FOV[2];
        SetScreenResolution();
    }
    
    public virtual void SetScreenResolution()
    {
        float sw = Screen.width;
        float sh = Screen.height;
        // Example: a 4:3 screen gives (1.333 / 1.5 − 1) × 4 ≈ −0.444, so view 2 becomes 29 + 2.22
        // ≈ 31.2 degrees. Screens of 1.43 or wider are left unchanged.
        float swsh = (sw / sh) / 1.5f;
        swsh--;
        swsh *= 4f;
        if ((sw / sh) >= 1.43f)
            return;
        FinalCam_FOV[2] = shopFovInt - (swsh * 5);
    }
    
    public virtual void Update()
    {
        // Any other MenuStatus value, such as -1, leaves the rig still.
        if (MenuStatus == 0)
        {
            SetCameraRotation();
        }
        else
        {
            if (MenuStatus == 1)
            {
                MoveCameratoNewPos();
            }
        }
    }
    
    public virtual void SetCameraRotation()
    {
        if (Menu_UI_Script_H.MM_GFV_Flag)
        {
            // With MM_GFV_Flag set, the group is held at zero rotation and sway is skipped.
            transform.localEulerAngles = new Vector3(0f, 0.0f, 0.0f);
        }
        else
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
            // Mouse offsets from the screen centre run from -1 to 1. Accelerometer readings are
            // scaled by 5, and direction reverses yaw for LandscapeLeft.
            if (Game_Controller_Script.MouseBasedControls)
            {
                V = ((Input.mousePosition.x - (Screen.width / 2f)) / (Screen.width / 2f));
                H = ((Input.mousePosition.y - (Screen.height / 2f)) / (Screen.height / 2f));
            }
            else
            {
                V = direction * Input.acceleration.y * 5f;
                H = Input.acceleration.x * 5f;
            }
            // After clamping, the yaw offset lies within ±1.5 and the pitch offset within ±0.2,
            // before the weights below.
            V *= 2.5f;
            H = Mathf.Clamp(H, -0.2f, 0.2f);
            V = Mathf.Clamp(V, -1.5f, 1.5f);
            // Any open sub-panel damps sway to a weight of 0.8 on both axes. Otherwise yaw weighs
            // 2 and pitch 1.5, so the mouse at the right edge gives 1.5 × 2 = 3 degrees of yaw.
            if (Menu_UI_Script_H.MM_OL_Flag || Menu_UI_Script_H.MM_STM_Flag || Menu_UI_Script_H.MM_OPM_Flag || Menu_UI_Script_H.MM_Credits_Flag || Menu_UI_Script_H.MM_Info_Flag)
            {
                transform.localEulerAngles = Vector3.Lerp(PreviousRot, FinalGroup_R[CurrentMenu] + new Vector3(H * 0.8f, V * 0.8f, 0.0f), Time.deltaTime * 1.5f);
            }
            else
            {
                transform.localEulerAngles = Vector3.Lerp(PreviousRot, FinalGroup_R[CurrentMenu] + new Vector3(H * 1.5f, V * 2f, 0.0f), Time.deltaTime * 1.5f);
            }
            // Keeping the last angle in -180 to 180 lets the next lerp toward a target such as -15
            // take the short way.
            PreviousRot = transform.localEulerAngles;
            if (PreviousRot.x > 180f)
            {
                PreviousRot.x = PreviousRot.x - 360f;
            }
            if (PreviousRot.y > 180f)
            {
                PreviousRot.y = PreviousRot.y - 360f;
            }
        }
    }
    
    public virtual void MoveCameratoNewPos()
    {
        // Curr_Lerp_Val = sin(t) eases out: it is 0.84 at t = 1 and close to 1 at t = 1.56, just
        // short of the π/2 peak where the sine turns back down.
        float TimeSinceStart = (Time.time - CM_StartTime) * CamMove_Speed;
        Curr_Lerp_Val = 1f * Mathf.Sin(TimeSinceStart);
        float intensity = 1f;
        if (NextMenu == 2)
        {
            // Toward view 2, the yellow halo fades out while the blue halo moves from its start
            // pose to its final pose.
            Halo_Yellow_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f - Curr_Lerp_Val));
            Halo_Blue_T.localPosition = Vector3.Lerp(HB_S_T, HB_F_T, Curr_Lerp_Val);
            Halo_Blue_T.localEulerAngles = Vector3.Lerp(HB_S_R, HB_F_R, Curr_Lerp_Val);
            Halo_Blue_T.localScale = Vector3.Lerp(HB_S_S, HB_F_S, Curr_Lerp_Val);
        }
        else
        {
            if (NextMenu == 3)
            {
                // Toward view 3, the floor darkens to black. Both halos are gone by a lerp value
                // of 0.1 because their alpha drops ten times faster.
                intensity = 1f - Curr_Lerp_Val;
                Floor_R.material.SetColor("_Color", new Color(intensity, intensity, intensity, 1f));
                Halo_Blue_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f - (Curr_Lerp_Val * 10f)));
                Halo_Yellow_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f - (Curr_Lerp_Val * 10f)));
            }
            else
            {
                if (NextMenu == 1)
                {
                    // Going back to view 1, the effects depend on the view being left. From 3, the
                    // floor brightens and the halos reappear only over the last tenth; from 2, the
                    // blue halo pose reverses; from 4, the blue halo fades in.
                    if (CurrentMenu == 3)
                    {
                        intensity = Curr_Lerp_Val;
                        Floor_R.material.SetColor("_Color", new Color(intensity, intensity, intensity, 1f));
                        Halo_Blue_R.material.SetColor("_Color", new Color(1f, 1f, 1f, (Curr_Lerp_Val - 0.9f) * 10f));
                        Halo_Yellow_R.material.SetColor("_Color", new Color(1f, 1f, 1f, (Curr_Lerp_Val - 0.9f) * 10f));
                    }
                    else
                    {
                        if (CurrentMenu == 2)
                        {
                            Halo_Yellow_R.material.SetColor("_Color", new Color(1f, 1f, 1f, Curr_Lerp_Val));
                            Halo_Blue_T.localPosition = Vector3.Lerp(HB_F_T, HB_S_T, Curr_Lerp_Val);
                            Halo_Blue_T.localEulerAngles = Vector3.Lerp(HB_F_R, HB_S_R, Curr_Lerp_Val);
                            Halo_Blue_T.localScale = Vector3.Lerp(HB_F_S, HB_S_S, Curr_Lerp_Val);
                        }
                        else
                        {
                            if (CurrentMenu == 4)
                            {
                                Halo_Blue_R.material.SetColor("_Color", new Color(1f, 1f, 1f, Curr_Lerp_Val));
                            }
                        }
                    }
                }
                else
                {
                    if (NextMenu == 4)
                    {
                        // Toward view 4, the blue halo fades out.
                        Halo_Blue_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f - Curr_Lerp_Val));
                    }
                }
            }
        }
        // Position, camera offset and field of view lerp from the stored current view. Group
        // rotation instead starts from InitialGroup_R, the actual sway-affected angle captured at
        // setup, so the move begins without a jump.
        transform.localPosition = Vector3.Lerp(FinalGroup_T[CurrentMenu], FinalGroup_T[NextMenu], Curr_Lerp_Val);
        transform.localEulerAngles = Vector3.Lerp(InitialGroup_R, FinalGroup_R[NextMenu], Curr_Lerp_Val);
        Cam_T.localPosition = Vector3.Lerp(FinalCam_T[CurrentMenu], FinalCam_T[NextMenu], Curr_Lerp_Val);
        Cam_T.localEulerAngles = Vector3.Lerp(FinalCam_R[CurrentMenu], FinalCam_R[NextMenu], Curr_Lerp_Val);
        Cam_cam.fieldOfView = Mathf.Lerp(FinalCam_FOV[CurrentMenu], FinalCam_FOV[NextMenu], Curr_Lerp_Val);
        // Called on every frame past t = 1 until the snap, not just once.
        if (TimeSinceStart > 1f)
        {
            Menu_UI_Script_H.CamMoveFinished();
        }
        // Snaps every value and material state to the exact target, so the end state does not
        // depend on the last frame's lerp value.
        if (TimeSinceStart > 1.56f)
        {
            if (NextMenu == 2)
            {
                Halo_Yellow_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 0.0f));
                Halo_Blue_T.localPosition = HB_F_T;
                Halo_Blue_T.localEulerAngles = HB_F_R;
                Halo_Blue_T.localScale = HB_F_S;
            }
            else
            {
                if (NextMenu == 3)
                {
                    Floor_R.material.SetColor("_Color", new Color(0.0f, 0.0f, 0.0f, 0.0f));
                    Halo_Blue_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 0.0f));
                    Halo_Yellow_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 0.0f));
                }
                else
                {
                    if (NextMenu == 1)
                    {
                        Floor_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
                        Halo_Blue_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
                        Halo_Yellow_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
                        Halo_Blue_T.localPosition = HB_S_T;
                        Halo_Blue_T.localEulerAngles = HB_S_R;
                        Halo_Blue_T.localScale = HB_S_S;
                    }
                    else
                    {
                        if (NextMenu == 4)
                        {
                            Halo_Blue_R.material.SetColor("_Color", new Color(1f, 1f, 1f, 0.0f));
                        }
                    }
                }
            }
            transform.localPosition = FinalGroup_T[NextMenu];
            transform.localEulerAngles = FinalGroup_R[NextMenu];
            Cam_T.localPosition = FinalCam_T[NextMenu];
            Cam_T.localEulerAngles = FinalCam_R[NextMenu];
            Cam_cam.fieldOfView = FinalCam_FOV[NextMenu];
            // Reaching view 0 parks the rig at -1; any other view returns it to sway.
            CurrentMenu = NextMenu;
            if (NextMenu == 0)
            {
                MenuStatus = -1;
            }
            else
            {
                MenuStatus = 0;
            }
            PreviousRot = transform.localEulerAngles;
            if (PreviousRot.x > 180f)
            {
                PreviousRot.x = PreviousRot.x - 360f;
            }
            if (PreviousRot.y > 180f)
            {
                PreviousRot.y = PreviousRot.y - 360f;
            }
            // Called only after CurrentMenu and MenuStatus hold the new view.
            Menu_UI_Script_H.CamMoveActualFinished();
        }
    }
    
    /// <summary>
    /// CurrentMenu stays the source view until the snap. Calling this during a move restarts the
    /// timer with the same source view and the rotation reached so far.
    /// </summary>
    public virtual void CameraMove_Setup(int UI_NextMenu)
    {
        NextMenu = UI_NextMenu;
        MenuStatus = 1;
        CM_StartTime = Time.time;
        InitialGroup_R = transform.localEulerAngles;
        // Normalises to -180 to 180 so the rotation lerp takes the short way; for example, 345
        // becomes -15.
        if (InitialGroup_R.x > 180f)
        {
            InitialGroup_R.x = InitialGroup_R.x - 360f;
        }
        if (InitialGroup_R.y > 180f)
        {
            InitialGroup_R.y = InitialGroup_R.y - 360f;
        }
    }
    
    /// <summary>
    /// Places the rig and camera at CurrentMenu's view without animation.
    /// </summary>
    public virtual void SetInitialCamPos()
    {
        transform.localPosition = FinalGroup_T[CurrentMenu];
        transform.localEulerAngles = FinalGroup_R[CurrentMenu];
        Cam_T.localPosition = FinalCam_T[CurrentMenu];
        Cam_T.localEulerAngles = FinalCam_R[CurrentMenu];
        Cam_cam.fieldOfView = FinalCam_FOV[CurrentMenu];
    }
    
    public virtual void Main()
    {
    }
    
    private Vector3 InitialGroup_R;
    
    private Vector3 PreviousRot;
    
    private Game_Controller_Script Game_Controller_Script_H;
    
    private Menu_UI_Script Menu_UI_Script_H;
    
    private Vector3[] FinalGroup_T;
    
    private Vector3[] FinalGroup_R;
    
    private Vector3[] FinalCam_T;
    
    private Vector3[] FinalCam_R;
    
    private float[] FinalCam_FOV;
    
    private Transform Cam_T;
    
    private Camera Cam_cam;
    
    private Renderer Floor_R;
    
    private Renderer Halo_Blue_R;
    
    private Renderer Halo_Yellow_R;
    
    private Transform Halo_Blue_T;
    
    /// <summary>
    /// HB_S_* are the blue halo's position, rotation and scale in view 1; HB_F_* are its pose in
    /// view 2.
    /// </summary>
    private Vector3 HB_S_T;
    
    private Vector3 HB_S_R;
    
    private Vector3 HB_S_S;
    
    private Vector3 HB_F_T;
    
    private Vector3 HB_F_R;
    
    private Vector3 HB_F_S;
    
    /// <summary>
    /// 0 means sway, 1 means transitioning and -1 means parked after reaching view 0.
    /// </summary>
    private int MenuStatus;
    
    private int CurrentMenu;
    
    private int NextMenu;
    
    private float CM_StartTime;
    
    private float CamMove_Speed;
    
    /// <summary>
    /// Eased progress of the current transition, from 0 to 1.
    /// </summary>
    private float Curr_Lerp_Val;
    
    public float shopFovInt;
}
