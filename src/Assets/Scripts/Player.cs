/*
 * Keeps the player's state in static fields that every caller shares. The nation code comes from
 * PlayerPrefs and is "EN" when none is stored.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player
{
    public static int[] structures = new int[1];

    public static List<PlayerPlane> playerPlanes = new List<PlayerPlane>();

    public static string GetNationID()
    {
        return PlayerPrefs.GetString("NationID", "EN");
    }

    public static void AddPlayerPlane(PlayerPlane plane)
    {
        playerPlanes.Add(plane);
    }
}
