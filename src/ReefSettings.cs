/*
 * Exposes one ScriptableObject asset of build settings through static properties. The asset is
 * loaded lazily from a Resources asset named "ReefSettings". The dev flag then chooses between the
 * dev and real server and patch URIs.
 */
using UnityEngine;
using com.adjust.sdk;

public class ReefSettings : ScriptableObject
{
    #region or
    public bool __dev = true;
    public bool __simulatorMode = false;
    public bool __enableBattle = true;
    public bool __reviewVer = false;
    #endregion

    // dev: 개발용, real: 리얼용
    public AdjustEnvironment __adjust_environment;

    public string __devServerUri;
    public string __realServerUri;

    // local: 패치 테스트용
    public string __devPatchServerUri = @"http://127.0.0.1";
    public string __realPatchServerUri = string.Empty;

    public Material __defaultMaterial;

    public ReefSettings() 
    {
    }

    #region private fields
    static ReefSettings __inst = null;
    /// <summary>
    /// Loads the asset once and keeps it in __inst. It throws NullReferenceException when no such
    /// asset is in a Resources folder, so any static property can throw on first use.
    /// </summary>
    static ReefSettings inst
    {
        get
        {
            if (__inst == null)
            {
                __inst = Resources.Load<ReefSettings>("ReefSettings");
                if (__inst == null)
                    throw new System.NullReferenceException("Resources 폴더에 ReefSettings가 없습니다.");
            }

            return __inst;
        }
    }
    #endregion

    #region static fields
    public static bool dev
    {
        get { return inst.__dev; }
        // Setters change the loaded instance, so patchServerUri and serverUri follow a new dev
        // value right away.
        set { inst.__dev = value; }
    }

    public static bool reviewVer
    {
        get { return inst.__reviewVer; }
        set { inst.__reviewVer = value; }
    }

    public static bool simulatorMode
    {
        get { return inst.__simulatorMode; }
        set { inst.__simulatorMode = value; }
    }

    public static AdjustEnvironment adjust_environment
    {
        get { return inst.__adjust_environment; }
        set { inst.__adjust_environment = value; }
    }

    public static Material defaultMaterial
    {
        get { return inst.__defaultMaterial; }
    }

    public static string patchServerUri
    {
        get
        {
            if (dev)
                return inst.__devPatchServerUri;

            return inst.__realPatchServerUri;
        }
    }

    public static string localPath
    {
        get
        {
            // Not read from the asset; it is Unity's persistent data folder.
            return Application.persistentDataPath;
        }
    }

    public static string serverUri
    {
        get
        {
            if (dev)
                return inst.__devServerUri;
            
            return inst.__realServerUri;
        }
    }
    #endregion
}
