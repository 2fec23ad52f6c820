/*
 * Holds one plane's data. Its lists start null, so InitPilots and InitUpgrades must run before
 * they are used, and InitHP sets full health.
 */
using System.Collections.Generic;

public class PlayerPlane
{
    public string prefabID;
    public int colorID;
    public List<string> pilots;
    public List<string> upgrades;
    public int hp; // in percent of the plane's full HP

    public void InitPilots()
    {
        pilots = new List<string>();
    }

    public void InitUpgrades()
    {
        upgrades = new List<string>();
    }

    public void InitHP()
    {
        hp = 100;
    }
}
