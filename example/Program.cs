// The start: does Unity's part and the ad SDK's part for AdVedioCallBack, and no more.
using UnityEngine;

public class Program
{
    public static void Main(string[] args)
    {
        // The nation comes from the first argument and falls back to "EN", the same default that
        // Player.GetNationID uses when none is saved.
        PlayerPrefs.SetString("NationID", args.Length > 0 ? args[0] : "EN");

        AdVedioCallBack ad = new GameObject("AdVedioCallBack").AddComponent<AdVedioCallBack>();

        ad.ShowDelayFullScreen("1");
        ad.ShowDelayIcon(AdVedioCallBack.IconType.repairPlane);
        // The repair icon shows only after a delay (two seconds in the tests), so this runs
        // 0.5-second frames until it appears. If it never appears, this never ends.
        while (Adunion4Unity.Instance.curIconName != "repair_icon")
        {
            Debug.Log("--- frame of 0.5 seconds");
            MonoBehaviour.RunFrame(0.5f);
        }

        int videos = 0;
        // Every video watched to the end can win a plane, so this loop stops once three planes are
        // owned.
        while (Player.playerPlanes.Count < 3)
        {
            // No pop shown (first, or a plane was just won): the game shows it at its next chance.
            if (Adunion4Unity.Instance.curIconName == null || !Adunion4Unity.Instance.curIconName.Contains("pop"))
            {
                ad.ShowDelayIcon(AdVedioCallBack.IconType.getPlanePop);
            }
            Debug.Log("--- the player touches the pop");
            // 640,360 is the centre of the stub's 1280x720 screen. The pop's video plays only if
            // the pop covers that point.
            Adunion4Unity.Instance.Touch(640, 360);
            MonoBehaviour.RunFrame(0.02f);
            videos++;
            Debug.Log("--- video " + videos + " watched to the end");
            // Only "1" counts as a video watched to the end and pays the reward. "0" and "" pay
            // nothing.
            ad.handleResult("1");
        }

        Debug.Log("--- after " + videos + " videos, Player.structures[0] = " + Player.structures[0] + ", planes:");
        foreach (PlayerPlane plane in Player.playerPlanes)
        {
            Debug.Log(plane.prefabID + ", colour " + plane.colorID);
        }
    }
}
