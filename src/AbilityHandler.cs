/*
 * Holds one ship's ability and whether it is spent; the Ability getter returns null once
 * AbilityUsed is set. An active ability starts hidden and unused and marks itself used when its
 * Used event fires. Any other value, including null, counts as used at once.
 */
using UnityEngine;

public class AbilityHandler : MonoBehaviour {

    public bool AbilityUsed { get; private set; }
    public Ability _concreteAbility;
    public Ability Ability
    {
        get
        {
            return AbilityUsed ? null : _concreteAbility;
        }
        set
        {
            var activeAbility = value as ActiveAbility;
            if (activeAbility != null)
            {
                AbilityUsed = false;
                MonoBehelper.Visible(activeAbility, false);
                activeAbility.Used += (s, a) => { 
					AbilityUsed = true; 
				};
                _concreteAbility = activeAbility;
            }
            else
            {
                AbilityUsed = true;
                _concreteAbility = value;
            }
        }
    }

    public bool Handle<T>() where T: Ability
    {
        return _concreteAbility is T;
    }
}
