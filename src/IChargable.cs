/*
 * A chargeable ability that can cool down, report readiness or failure, and run a pre-use action.
 */
using System;

public interface IChargable
{
	void ReduceCooldown();
	bool Ready { get; }
	bool Failed { get; }
	AbilityUsedEventArgs Args { get; }
	Action BeforeUsing { get; }
}
