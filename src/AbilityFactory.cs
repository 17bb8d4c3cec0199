/*
 * Instantiates the first prefab whose name contains the requested name, ignoring case, or returns
 * null when none matches.
 */
using UnityEngine;
using System.Linq;

public class AbilityFactory : MonoBehaviour
{
    public Ability[] AbilityPrefabs;

    public Ability Create(string abilityName)
    {
        abilityName = abilityName.ToLower();
        var ab = AbilityPrefabs.FirstOrDefault(a => a.name.ToLower().Contains(abilityName));
        return ab == null ? ab : Instantiate(ab);
    }
}
