/*
 * Event payloads for aiming at a field cell, for game messages and for ability use. They share an
 * abstract base that only subclasses can construct.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SeaEventArgs
{
	protected SeaEventArgs()
	{ }
}

public sealed class FieldAimEventArgs : SeaEventArgs
{
	public readonly Point PositionP;
	public readonly Cell Target;
	/// <summary>
	/// Holds the aimed cell both as a grid Point and as a Vector3.
	/// </summary>
	public readonly Vector3 PositionV;

	public FieldAimEventArgs(Cell target, Point posP, Vector3 posV)
	{
		PositionP = posP;
		Target = target;
		PositionV = posV;
	}

	public bool ShotableTarget
	{
		get { return Target.SupportsShot; }
	}
}

public sealed class GameEventArgs : SeaEventArgs
{
	public GameEventArgs(string msg)
	{
		Message = msg;
	}

	public string Message { get; private set; }
}

public sealed class AbilityUsedEventArgs : SeaEventArgs
{
	/// <summary>
	/// params lets callers pass any number of point sequences, stored as one array.
	/// </summary>
	public AbilityUsedEventArgs(Field target, System.Func<Cell, bool> predicate, params IEnumerable<Point>[] results)
	{
		Predicate = predicate;
		Results = results;
		Target = target;
	}

	public System.Func<Cell, bool> Predicate { get; private set; }
	public IEnumerable<Point>[] Results { get; private set; }
	public Field Target { get; private set; }
}
