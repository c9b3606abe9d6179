/*
 * Holds build-wide feature switches in a singleton that persists across scenes, and during Awake
 * turns the chosen Splesh value into a list of splash indices. The list always starts with 0,
 * followed by at most one more index. Other scripts read Instance, so this object must awake
 * before they use it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildProperties : MonoBehaviour
{
    /// <summary>
    /// Set in Init, so the last instance to awake replaces any earlier one.
    /// </summary>
    public static BuildProperties Instance;

    [Header("Version 1.5")]
    public bool NeedTrophies = false;
    public bool NeedExstrasPanel = false;
    public bool NeedBonuseLevels = false;

    public SpleshEnum Splesh;

    [HideInInspector]
    public List<int> SpleshIndexList = new List<int>();

    public enum SpleshEnum
    {
        Logo,
        BigFishGames,
        MyPlayCity,
        FreeGamePick,
        MyRealGame,
        GameTop,
        FreeGameDownload
    }

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        Instance = this;
        DontDestroyOnLoad(this);

        SetSpleshList();
    }

    private void SetSpleshList()
    {
        // Example: Splesh = GameTop appends 0 and 5, and Logo appends only 0. The method appends
        // to the existing list, so calling it again would duplicate the entries.
        switch (Splesh)
        {
            case SpleshEnum.Logo:
                SpleshIndexList.Add(0);
                break;
            case SpleshEnum.BigFishGames:
                SpleshIndexList.AddRange(new List<int> { 0, 1 });
                break;
            case SpleshEnum.MyPlayCity:
                SpleshIndexList.AddRange(new List<int> { 0, 2 });
                break;
            case SpleshEnum.FreeGamePick:
                SpleshIndexList.AddRange(new List<int> { 0, 3 });
                break;
            case SpleshEnum.MyRealGame:
                SpleshIndexList.AddRange(new List<int> { 0, 4 });
                break;
            case SpleshEnum.GameTop:
                SpleshIndexList.AddRange(new List<int> { 0, 5 });
                break;
            case SpleshEnum.FreeGameDownload:
                SpleshIndexList.AddRange(new List<int> { 0, 6 });
                break;
        }
    }
}
