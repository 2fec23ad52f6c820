// A plain stand-in for Adunion4Unity, the Unity plug-in of the Adunion ad SDK, which is an ad service and is not rebuilt here.
// It fetches and plays no ad: it keeps the one video icon on a 1280x720 screen, says through Debug.Log what it would show,
// and takes the player's touch from the host's part. The end of a video is reported by the host's part through handleResult.
using UnityEngine;

public class Adunion4Unity
{
    private static Adunion4Unity mInstance = new Adunion4Unity();

    public static Adunion4Unity Instance { get { return mInstance; } }

    public string curIconName;
    public string curAdPosition;

    private float iconX, iconY, iconW, iconH;
    private bool touched;
    private float touchX, touchY;

    public void ShowFullScreenAd(string adNumber)
    {
        Debug.Log("[Adunion] full-screen ad " + adNumber);
    }

    // x and y: the icon's centre in percent of the screen; w and h: its size in pixels.
    public void ShowVideoIcon(string iconName, string adPosition, int x, int y, int w, int h, bool flag)
    {
        curIconName = iconName;
        curAdPosition = adPosition;
        iconX = x * 1280 / 100f;
        iconY = y * 720 / 100f;
        iconW = w;
        iconH = h;
        touched = false;
        Debug.Log("[Adunion] show icon " + iconName + " at ad position " + adPosition);
    }

    public void HiddenVideoIcon()
    {
        if (curIconName != null)
        {
            Debug.Log("[Adunion] hide icon " + curIconName);
        }
        curIconName = null;
        touched = false;
    }

    public void ShowVideoAd(string adPosition)
    {
        touched = false;
        Debug.Log("[Adunion] play video ad at ad position " + adPosition);
    }

    public bool CheckInVideoIconArea()
    {
        return curIconName != null && touched && InIcon();
    }

    public bool CheckNoInVideoIconArea()
    {
        return curIconName != null && touched && !InIcon();
    }

    public void Toast(string text)
    {
        Debug.Log("[Adunion] toast: " + text);
    }

    // The host's part: the player touches the screen at this pixel.
    public void Touch(float x, float y)
    {
        touched = true;
        touchX = x;
        touchY = y;
    }

    private bool InIcon()
    {
        return System.Math.Abs(touchX - iconX) <= iconW / 2 && System.Math.Abs(touchY - iconY) <= iconH / 2;
    }
}
