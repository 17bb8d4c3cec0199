/*
 * Ship dock: creating, duplicating, rotating and returning ships, setting up player ships,
 * supplying bot ships, and turning grid points into world positions.
 */
using System;
using System.Collections.Generic;

public interface IDock
{
	IEnumerable<Ship> Ships { get; }
	Ship CreateShip(String name = null, Ship.Orientation direction = Ship.Orientation.Horizontal);
	void InitShipsForPlayer();
	Ship Duplicate(Ship ship);
	void RotateToOrigin(Ship s);
	void ReturnBack(Ship s);
	UnityEngine.Vector3 PointToVector(Point p);
	IEnumerable<Ship> GetShipsForBot();
}
