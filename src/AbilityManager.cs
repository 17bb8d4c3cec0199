/*
 * Coordinates the single ability being aimed and the chargable abilities waiting to fire. Set
 * makes an ability current, subscribes to its Used and Disabled events and enables it. When Used
 * carries AbilityUsedEventArgs, the shot is applied to the target field and AbilityUsed is raised
 * with the result. Chargable senders are queued instead. Tick lowers each queued cooldown, drops
 * failed entries and picks the first ready one, which UseChargable then fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class AbilityManager
{
    public AbilityManager()
    {
        AbilityUsed += (sender, shotArgs) => { };
        AbilityDisabled += () => { };
        AbilityEnabled += () => { };
        _chargableAbilities = new List<IChargable>();
    }

	/// <summary>
	/// AoE5x5AsyncAbility starts with a cooldown of 1, so the first Tick after it is queued makes
	/// it Ready.
	/// </summary>
	public void Tick()
	{
		if (_chargableAbilities.Count > 0)
		{
			_chargableAbilities.ForEach(ch => ch.ReduceCooldown());
			_chargableAbilities = _chargableAbilities.Where(ch => !ch.Failed).ToList();
			_readyChargable = _chargableAbilities.FirstOrDefault(ch => ch.Ready);
		}
	}

    private List<IChargable> _chargableAbilities;
    private ActiveAbility _currentAbility;

    private IChargable _readyChargable;

    public bool ChargableReady
    {
		// Failed is checked again because the ship can die between Ticks.
		get { return !(_readyChargable == null || _readyChargable.Failed); }
    }

    /// <summary>
    /// The caller must first see ChargableReady as true; otherwise _readyChargable is null and this
    /// throws. BeforeUsing runs its cleanup before the shot is applied.
    /// </summary>
    public FieldShotResults UseChargable()
    {
        var args = _readyChargable.Args;
        _chargableAbilities.Remove(_readyChargable);
        if (_readyChargable.BeforeUsing != null )
            _readyChargable.BeforeUsing();
        _readyChargable = null;
        return args.Target.Shot(args.Predicate, args.Results);
    }

    public event Action<ActiveAbility, FieldShotResults> AbilityUsed;
    public event Action AbilityDisabled;
    public event Action AbilityEnabled;

    public ActiveAbility CurrentAbility
    {
        set
        {
            // Replacing the current ability disables the previous one, which raises that ability's
            // Disabled event.
            if (_currentAbility != null)
                _currentAbility.Disable();
            _currentAbility = value;
        }
        get { return _currentAbility; }
    }

    public void Set(ActiveAbility ability, AbilityConfig config)
    {
        CurrentAbility = ability;
        Handle(ability, true);
        CurrentAbility.Enable(config);
    }

    /// <summary>
    /// Both handlers are removed first, so repeated calls with true never subscribe twice.
    /// </summary>
    public void Handle(ActiveAbility ability, bool handle)
    {
        ability.Used -= Ability_Used;
        ability.Disabled -= Ability_Canceled;

        if (handle)
        {
            ability.Used += Ability_Used;
            ability.Disabled += Ability_Canceled;
        }
        else
        {
            ability.Used -= Ability_Used;
            ability.Disabled -= Ability_Canceled;
        }
    }

    /// <summary>
    /// On cancel, a chargable ability is dropped from the queue and the current slot is cleared
    /// without calling Disable again.
    /// </summary>
    public void Ability_Canceled(object sender)
    {
        Handle(sender as ActiveAbility, false);
        MonoBehelper.Visible(sender as ActiveAbility, false);
        var valueCh = sender as IChargable;
        if (valueCh != null)
            _chargableAbilities.Remove(valueCh);
        _currentAbility = null;
        AbilityDisabled();
    }

    /// <summary>
    /// A chargable sender is queued for Tick. The shot is applied immediately only when the args
    /// are AbilityUsedEventArgs; otherwise AbilityUsed reports null.
    /// </summary>
    void Ability_Used(object sender, SeaEventArgs args)
    {
        var valueCh = sender as IChargable;
        if (valueCh != null)
            _chargableAbilities.Add(valueCh);
        _currentAbility = null;
        var shotArgs = args as AbilityUsedEventArgs;
        if (shotArgs != null)
        {
            var field = shotArgs.Target;
            var shotResult = field.Shot(shotArgs.Predicate, shotArgs.Results);
            AbilityUsed(sender as ActiveAbility, shotResult);
        }
        else
            AbilityUsed(sender as ActiveAbility, null);
    }
}
