/*
 * Offers rewarded-video placements through Adunion4Unity and pays out their rewards. ShowDelayIcon
 * picks an icon or popup for an IconType. The free-plane offers pick the first unfinished plane
 * counter for the player's nation and register the matching VideoReward_planeN with SetCallback.
 * When handleResult later receives "1", that stored callback advances the counter kept in
 * PlayerPrefs and grants the plane through AddPlane once the counter reaches its limit; otherwise
 * it shows the offer again. LateUpdate polls Adunion4Unity every frame to start the video or hide
 * popups, and Instance stays null until Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour
{
    /// <summary>
    /// Selects what IEShowDelayIcon shows; each trailing number matches the position string that
    /// method passes to ShowVideoIcon for that case.
    /// </summary>
    public enum IconType
    {
        doubleReward,//20
        quintupleReward,//21
        premiumMode,//22
        getPlanePop,//28
        silverCoins,//25
        levelUp,//27
        allLevelUp,//33
        bombersAndfighters,//28

        goldCoins,//31
        getPlaneIcon,//29
        repairPlane,//32
    }

    /// <summary>
    /// Progress counters stored in PlayerPrefs under the quoted keys, defaulting to 0. The first
    /// digit groups them by nation as used below (0 for EN, 1 for RUS, 2 for GER). The second digit
    /// sets the count at which the plane is granted (0 → 1, 1 → 3, 2 → 5). Every get and set reads
    /// or writes PlayerPrefs directly.
    /// </summary>
    public int plane00 { get { return PlayerPrefs.GetInt("free_Ef__Spitfire_V", 0); } set { PlayerPrefs.SetInt("free_Ef__Spitfire_V", value); } }
    public int plane01 { get { return PlayerPrefs.GetInt("free_Ef__Meteor", 0); } set { PlayerPrefs.SetInt("free_Ef__Meteor", value); } }
    public int plane02 { get { return PlayerPrefs.GetInt("free_Eb__Beaufighter", 0); } set { PlayerPrefs.SetInt("free_Eb__Beaufighter", value); } }
    public int plane10 { get { return PlayerPrefs.GetInt("free_Rs__La_5FN", 0); } set { PlayerPrefs.SetInt("free_Rs__La_5FN", value); } }
    public int plane11 { get { return PlayerPrefs.GetInt("free_Rs__IL2M", 0); } set { PlayerPrefs.SetInt("free_Rs__IL2M", value); } }
    public int plane12 { get { return PlayerPrefs.GetInt("free_Rb__IL4", 0); } set { PlayerPrefs.SetInt("free_Rb__IL4", value); } }
    public int plane20 { get { return PlayerPrefs.GetInt("free_Gb__Stuka", 0); } set { PlayerPrefs.SetInt("free_Gb__Stuka", value); } }
    public int plane21 { get { return PlayerPrefs.GetInt("free_Gf__BF109_G6", 0); } set { PlayerPrefs.SetInt("free_Gf__BF109_G6", value); } }
    public int plane22 { get { return PlayerPrefs.GetInt("free_Gb__He111", 0); } set { PlayerPrefs.SetInt("free_Gb__He111", value); } }

    /// <summary>
    /// The single pending reward action. Each SetCallback replaces it, and it stays set after
    /// running, so every later result of 1 calls it again until it is replaced.
    /// </summary>
    private System.Action callback;

    private static AdVedioCallBack mInstance;

    public static AdVedioCallBack Instance { get { return mInstance; } }

    private void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        // The last component to run Awake becomes Instance, and DontDestroyOnLoad keeps it across
        // scene loads.
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        // Only a result that parses to 1 runs the callback and other numbers are ignored, while
        // text that int.Parse cannot read throws a FormatException.
        if(!string.IsNullOrEmpty(result))
        {
            int resultCode = int.Parse(result);
            if (resultCode == 1)
            {
                //视频播放完
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback();
                }
            }
        }
        
    }

    public void SetCallback(System.Action action)
    {
        callback = action;
    }

    private IEnumerator IEShowDelay(string adNumber)
    {
        float delaytime = 0f;
        
        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);

        Debug.Log("+++ Show Delay Ad after "+ delaytime+" seconds");
        yield break;
    }

    public void ShowDelayFullScreen(string adNumber)
    {
        // Stops any IEShowDelay still running before starting a new one; starting it by name is
        // what lets CancelPauseAd stop it by the same name.
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        StartCoroutine("IEShowDelay",adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }

    public void LateUpdate()
    {
        // Runs every frame after Update: while Adunion4Unity reports CheckInVideoIconArea, it
        // shows the video for curAdPosition.
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.ShowVideoAd(Adunion4Unity.Instance.curAdPosition);
        }

        // Hides only when curIconName contains "pop", as the "_pop" names passed below do.
        if (Adunion4Unity.Instance.CheckNoInVideoIconArea() && (Adunion4Unity.Instance.curIconName.Contains("pop")))
        {
            Adunion4Unity.Instance.HiddenVideoIcon();
        }
    }

    public void ShowDelayIcon(IconType type)
    {
        // Started by name so that CancelShowDelayIcon can stop it. Every case except repairPlane
        // shows its icon before StartCoroutine returns, so cancelling only has an effect during
        // repairPlane's 2 second wait.
        StartCoroutine("IEShowDelayIcon", type);
    }

    public void CancelShowDelayIcon()
    {
        StopCoroutine("IEShowDelayIcon");
    }

    //Icon显示队列延迟
    private IEnumerator IEShowDelayIcon(IconType type)
    {
        switch (type)
        {

            case IconType.goldCoins:
                Adunion4Unity.Instance.ShowVideoIcon("goldCoins_icon", "31", 99, 15, 246, 64, false);
                break;
            case IconType.silverCoins:
                Adunion4Unity.Instance.ShowVideoIcon("silverCoins_icon", "25", 20, 15, 246, 64, false);
                break;
            case IconType.doubleReward:
                Adunion4Unity.Instance.ShowVideoIcon("doublereward_icon", "20", 90, 90, 353, 158, false);
                break;
            case IconType.quintupleReward:
                Adunion4Unity.Instance.ShowVideoIcon("quintupleReward_pop", "21", 50, 50, 958, 525, false);
                break;
            case IconType.premiumMode:
                Adunion4Unity.Instance.ShowVideoIcon("premiumMode_icon", "22", 50, 99, 285, 67, false);
                break;
            case IconType.getPlanePop:
                // The player's nation chooses the free-plane popup; any other nation ID shows
                // nothing and leaves the callback unchanged.
                switch (Player.GetNationID())
                {
                    case "EN":
                       ShowFreePlane0();
                        break;
                    case "RUS":
                        ShowFreePlane1();
                        break;
                    case "GER":
                        ShowFreePlane2();
                        break;
                }
                break;
            case IconType.levelUp:
                Adunion4Unity.Instance.ShowVideoIcon("LV+1", "27", 30, 86, 285, 67, false);
                break;
            case IconType.allLevelUp:
                Adunion4Unity.Instance.ShowVideoIcon("ALL+1", "33", 70, 15, 285, 67, false);
                break;
            case IconType.bombersAndfighters:
                Adunion4Unity.Instance.ShowVideoIcon("bombersAndfighters_icon", "28", 83, 40, 285, 67, false);
                break;
            case IconType.getPlaneIcon:
                ShowGetPlaneIcon();
                break;
            case IconType.repairPlane:
                yield return new WaitForSeconds(2f);
                Adunion4Unity.Instance.ShowVideoIcon("repair_icon", "32", 89, 20, 285, 67, false);
                break;
        }
        yield break;
    }
    /// <summary>
    /// Shows a popup for the first EN counter still below its limit, named from the plane index and
    /// its current count. For example, plane00 = 1 and plane01 = 2 gives "freePlane012_pop". It
    /// registers VideoReward_plane0 even when all three counters are complete and no popup appears.
    /// </summary>
    public void ShowFreePlane0()
    {
        int w = 794;
        int h = 510;
        if (plane00 < 1)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane00" + plane00 + "_pop", "28", 50, 50, w, h, false);
        }
        else if (plane01 < 3)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane01" + plane01 + "_pop", "28", 50, 50, w, h, false);
        }
        else if (plane02 < 5)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane02" + plane02 + "_pop", "28", 50, 50, w, h, false);
        }

        SetCallback(VideoReward_plane0);
    }
    /// <summary>
    /// Same as ShowFreePlane0, using the RUS counters plane10 to plane12 and VideoReward_plane1.
    /// </summary>
    public void ShowFreePlane1()
    {
        int w = 794;
        int h = 510;
        if (plane10 < 1)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane10" + plane10 + "_pop", "28", 50, 50, w, h, false);
        }
        else if (plane11 < 3)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane11" + plane11 + "_pop", "28", 50, 50, w, h, false);
        }
        else if (plane12 < 5)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane12" + plane12 + "_pop", "28", 50, 50, w, h, false);
        }
        
        SetCallback(VideoReward_plane1);
    }
    /// <summary>
    /// Same as ShowFreePlane0, using the GER counters plane20 to plane22 and VideoReward_plane2.
    /// </summary>
    public void ShowFreePlane2()
    {
        int w = 794;
        int h = 510;
        if (plane20 < 1)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane20" + plane20 + "_pop", "28", 50, 50, w, h, false);
        }
        else if (plane21 < 3)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane21" + plane21 + "_pop", "28", 50, 50, w, h, false);
        }
        else if (plane22 < 5)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane22" + plane22 + "_pop", "28", 50, 50, w, h, false);
        }
        
        SetCallback(VideoReward_plane2);
    }

    /// <summary>
    /// Reached through the stored callback after a finished video. It hides the icon, then advances
    /// only the first unfinished EN counter. For example, with plane00 = 1 and plane01 = 0, plane01
    /// becomes 1 and the offer is shown again; the third video brings plane01 to 3, AddPlane grants
    /// Ef__Meteor and the method returns without showing anything more.
    /// </summary>
    public void VideoReward_plane0()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        if (plane00 < 1)
        {
            plane00 += 1;
            if (plane00 == 1)
            {
                AddPlane("Ef__Spitfire_V", 100);
                return;
            }
        }
        else if (plane01 < 3)
        {
            plane01 += 1;
            if (plane01 == 3)
            {
                AddPlane("Ef__Meteor", 100);
                return;
            }
        }
        else if (plane02 < 5)
        {
            plane02 += 1;
            if (plane02 == 5)
            {
                AddPlane("Eb__Beaufighter", 100);
                return;
            }
        }
        // Shows the offer again in the form of the current ad: "28" is the popup position used by
        // ShowFreePlane0 and "29" the icon position used by ShowGetPlaneIcon. Any other position
        // shows nothing.
        if (Adunion4Unity.Instance.curAdPosition == "28")
        {
            ShowFreePlane0();
        }
        else if (Adunion4Unity.Instance.curAdPosition == "29")
        {
            ShowGetPlaneIcon();
        }
    }
    /// <summary>
    /// Same progression as VideoReward_plane0 for the RUS counters, granting with colorID 230.
    /// </summary>
    public void VideoReward_plane1()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();

        if (plane10 < 1)
        {
            plane10 += 1;
            if (plane10 == 1)
            {
                AddPlane("Rs__La_5FN", 230);
                return;
            }
        }
        else if (plane11 < 3)
        {
            plane11 += 1;
            if (plane11 == 3)
            {
                AddPlane("Rs__IL2M", 230);
                return;
            }
        }
        else if (plane12 < 5)
        {
            plane12 += 1;
            if (plane12 == 5)
            {
                AddPlane("Rb__IL4", 230);
                return;
            }
        }

        if (Adunion4Unity.Instance.curAdPosition == "28")
        {
            ShowFreePlane1();
        }
        else if (Adunion4Unity.Instance.curAdPosition == "29")
        {
            ShowGetPlaneIcon();
        }
    }
    /// <summary>
    /// Same progression as VideoReward_plane0 for the GER counters, granting with colorID 300.
    /// </summary>
    public void VideoReward_plane2()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();

        if (plane20 < 1)
        {
            plane20 += 1;
            if (plane20 == 1)
            {
                AddPlane("Gb__Stuka", 300);
                return;
            }
        }
        else if (plane21 < 3)
        {
            plane21 += 1;
            if (plane21 == 3)
            {
                AddPlane("Gf__BF109_G6", 300);
                return;
            }
        }
        else if (plane22 < 5)
        {
            plane22 += 1;
            if (plane22 == 5)
            {
                AddPlane("Gb__He111", 300);
                return;
            }
        }

        if (Adunion4Unity.Instance.curAdPosition == "28")
        {
            ShowFreePlane2();
        }
        else if (Adunion4Unity.Instance.curAdPosition == "29")
        {
            ShowGetPlaneIcon();
        }
    }

    /// <summary>
    /// Icon-sized form of the free-plane offer at position "29". It uses the same counter checks
    /// and reward callbacks as ShowFreePlane0 to ShowFreePlane2, with names ending in "_icon", and
    /// unknown nation IDs show nothing and keep the previous callback.
    /// </summary>
    public void ShowGetPlaneIcon()
    {
        int w = 360;
        int h = 197;
        switch (Player.GetNationID())
        {
            case "EN":
                if (plane00 < 1)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane00" + plane00 + "_icon", "29", 50, 99, w, h, false);
                }
                else if (plane01 < 3)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane01" + plane01 + "_icon", "29", 50, 99, w, h, false);
                }
                else if (plane02 < 5)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane02" + plane02 + "_icon", "29", 50, 99, w, h, false);
                }
                SetCallback(VideoReward_plane0);
                break;
            case "RUS":
                if (plane10 < 1)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane10" + plane10 + "_icon", "29", 50, 99, w, h, false);
                }
                else if (plane11 < 3)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane11" + plane11 + "_icon", "29", 50, 99, w, h, false);
                }
                else if (plane12 < 5)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane12" + plane12 + "_icon", "29", 50, 99, w, h, false);
                }
                SetCallback(VideoReward_plane1);
                break;
            case "GER":
                if (plane20 < 1)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane20" + plane20 + "_icon", "29", 50, 99, w, h, false);
                }
                else if (plane21 < 3)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane21" + plane21 + "_icon", "29", 50, 99, w, h, false);
                }
                else if (plane22 < 5)
                {
                    Adunion4Unity.Instance.ShowVideoIcon("freePlane22" + plane22 + "_icon", "29", 50, 99, w, h, false);
                }
                SetCallback(VideoReward_plane2);
                break;
        }
    }
    /// <summary>
    /// Increments Player.structures[0] and builds the new plane in the static
    /// PlayerPlanes.playerPlane. Its pilots, upgrades and HP are initialized before
    /// Player.AddPlayerPlane receives it, and then a toast such as "Get Ef__Meteor !" is shown.
    /// </summary>
    public void AddPlane(string name,int colorID)
    {
        Player.structures[0]++;
        PlayerPlanes.playerPlane = new PlayerPlane();
        PlayerPlanes.playerPlane.prefabID = name;
        PlayerPlanes.playerPlane.colorID = colorID;
        PlayerPlanes.playerPlane.InitPilots();
        PlayerPlanes.playerPlane.InitUpgrades();
        PlayerPlanes.playerPlane.InitHP();
        Player.AddPlayerPlane(PlayerPlanes.playerPlane);

        string toast = "Get " + name+" !";
        Adunion4Unity.Instance.Toast(toast);
    }
}
