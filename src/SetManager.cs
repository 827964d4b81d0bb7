using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's settings. Mirrors start on, sound on, camera slot 0 and button steering.
/// </summary>
public class SetManager
{
    public static SetManager Instance;

    public bool SoundMute = false;

    public bool UseMirrors = true;

    /// <summary>
    /// Camera slot 0..3, the index GameMgr uses for its camera parents.
    /// </summary>
    public int CameraType = 0;

    /// <summary>
    /// 0 tilt, 1 buttons, 2 wheel.
    /// </summary>
    public int ControlType = 1;

    /// <summary>
    /// How many times the rate prompt has been shown.
    /// </summary>
    public int RateNum = 0;

    /// <summary>
    /// Rear-view cameras of the race car; GameMgr.InitPlayer fills it.
    /// </summary>
    public List<Camera> mirrorList = new List<Camera>();

    public SetManager()
    {
        Instance = this;
    }

    public void SetUseMirrors(bool use)
    {
        for (int i = 0; i < mirrorList.Count; i++)
        {
            mirrorList[i].enabled = use;
        }
    }
}
