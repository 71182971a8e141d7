/*
 * Scene singleton that owns the 40 board squares and answers board queries. These cover lands by
 * position or group, the fixed transport and company squares, house totals per group, and whether
 * one owner holds a land's whole group. Positions index landObjects in child order; Start fills
 * it, so queries need Start to have run.
 */
using UnityEngine;

public class LandsController : MonoBehaviour {
    private static LandsController _instance;
    public LandScript[] landObjects;
    public GameObject[] ownerMarks;
    public GameObject mortgageBlock;

    public GameObject houseObject;
    public GameObject hotelObject;

    public static LandsController instance {
        get { return _instance; }
    }

    void Awake() {
        _instance = GetComponent<LandsController>();
    }

    void Start() {
        landObjects = GetComponentsInChildren<LandScript>();
    }

    public static LandScript getCurrentLand() {
        return instance.landObjects[PawnController.getCurrentPlayer().getCurrentPosition()];
    }
    public static LandScript getLand(int id) {
        return instance.landObjects[id];
    }

    public static LandScript[] getLands() {
        return instance.landObjects;
    }
    /// <summary>
    /// Groups 0 and 7 have two lands and every other group three; lands come back in board order,
    /// and a negative group gives an empty array.
    /// </summary>
    public static LandScript[] getLandsByGroup(int groupId) {
        if (groupId < 0) {
            return new LandScript[0];
        }
        LandScript[] tmpLands;
        if (groupId != 0 && groupId != 7) {
            tmpLands = new LandScript[3];
        } else {
            tmpLands = new LandScript[2];
        }

        int j = 0;
        for (int i = 0; i < 40; i++) {
            if (getLand(i).group == groupId) {
                tmpLands[j] = getLand(i);
                j++;
            }
        }
        return tmpLands;
    }
    public static int getHouseCountsByGroup(int groupId) {
        int sum = 0;
        if (groupId < 0) {
            return 0;
        }
        foreach (LandScript land in getLandsByGroup(groupId)) {
            sum += land.houseCount;
        }
        return sum;
    }
    public static LandScript[] getTransports() {
        return new LandScript[4] { getLand(5), getLand(15), getLand(25), getLand(35) };
    }
    public static LandScript[] getCompanies() {
        return new LandScript[2] { getLand(12), getLand(29) };
    }

    /// <summary>
    /// True when one owner holds every land sharing this land's group; an unowned land (ownerId -1)
    /// never counts, so it is never a monopoly.
    /// </summary>
    public static bool isMonopoly(LandScript land) {
        int totalLandCount = 0;
        int ownerLandCount = 0;

        for (int i = 0; i < 40; i++) {
            if (instance.landObjects[i].group == land.group) {
                totalLandCount++;
                if (instance.landObjects[i].ownerId == land.ownerId && land.ownerId != -1) {
                    ownerLandCount++;
                }
            }
        }

        if (totalLandCount == ownerLandCount && totalLandCount != 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same check, but a mortgaged land does not count for the owner, so one mortgage in the group
    /// makes it false.
    /// </summary>
    public static bool isUnmortgagedMonopoly(LandScript land) {
        int totalLandCount = 0;
        int ownerLandCount = 0;

        for (int i = 0; i < 40; i++) {
            if (instance.landObjects[i].group == land.group) {
                totalLandCount++;
                if (instance.landObjects[i].ownerId == land.ownerId && land.ownerId != -1 && !instance.landObjects[i].isMortgaged) {
                    ownerLandCount++;
                }
            }
        }

        if (totalLandCount == ownerLandCount && totalLandCount != 0) {
            return true;
        }
        return false;
    }

}
