/*
 * Reads the version number saved by the previous launch into PreviousVersion, sets
 * IsFirstTimeOnCurrentVersion when that number is below 103, and clears it when the number equals
 * 103.
 */
using UnityEngine;
using Alrenix.Framework.Saving;

public class Version : MonoBehaviour
{

    public const int VersionUnknown = 0;

    public const int Version100 = 100;
    public const int Version101 = 101;
    public const int Version102 = 102;
    public const int Version103 = 103;
    public const int Version104 = 104;

    public const int CurrentVersion = Version103;

    void Awake()
    {
        int previousVersion = SaveManager.Load<int>("FloorIsLava_VersionID");

        PreviousVersion = previousVersion;

        if (previousVersion == VersionUnknown)
            IsFirstTimeOnCurrentVersion = true;

        if (previousVersion < Version103)
            IsFirstTimeOnCurrentVersion = true;

        if (previousVersion == Version103)               
            IsFirstTimeOnCurrentVersion = false;

        if (previousVersion > Version103)
        { }

        // Saving happens after the comparisons, so the next launch reads CurrentVersion, and the
        // flag is set only on the first launch after an older number was saved.
        SaveManager.Save(CurrentVersion, "FloorIsLava_VersionID");
    }

    public static bool IsFirstTimeOnCurrentVersion;
    public static int PreviousVersion;
}
