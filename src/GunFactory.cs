/*
 * Maps a numeric gun ID to a prefab in gunFamilies, instantiates it under a parent, then loads its
 * model through GunHelper.
 */
using ApplicationCore.Singletons;
using UnityEngine;
using GunFamily;
using Guns;

public class GunFactory : SingletonMonoBehaviour<GunFactory>
{
    public GunFamily.GunFamily[] gunFamilies;

    private GameObject ChoosePrefab(int id)
    {
        // IDs encode 100*(family+1) + 10*(tier+1) + (gun+1); for example, 213 gives family 1, tier
        // 0, gun 2. Integer division truncates, so any ID below 100 gives family -1 and is
        // rejected.
        int familyID = id / 100 - 1;
        int tierID = (id - 100 * (familyID + 1)) / 10 - 1;
        int gunID = id - 100 * (familyID + 1) - 10 * (tierID + 1) - 1;

        // Any out-of-range part logs an error and returns null.
        if (familyID < 0 || familyID >= gunFamilies.Length)
        {
            Debug.LogError("Enemy type " + id + " doesn't exist");
            return null;
        }

        if (tierID < 0 || tierID >= gunFamilies[familyID].tiers.Length)
        {
            Debug.LogError("Enemy type " + id + " doesn't exist");
            return null;
        }

        if (gunID < 0 || gunID >= gunFamilies[familyID].tiers[tierID].gunPrefabs.Length)
        {
            Debug.LogError("Enemy type " + id + " doesn't exist");
            return null;
        }

        return gunFamilies[familyID].tiers[tierID].gunPrefabs[gunID];
    }

    public GameObject Spawn(int id, Transform parent)
    {
        GameObject prefab = ChoosePrefab(id);

        GameObject gun = Instantiate(prefab);
        gun.transform.SetParent(parent);
        // The prefab's own position and rotation become local offsets under the parent.
        gun.transform.localPosition = prefab.transform.position;
        gun.transform.localRotation = prefab.transform.rotation;

        GunHelper.LoadGunModel(id, gun.transform, false);
        gun.SetActive(true);

        return gun;
    }
}
