/*
 * Plain holder with public fields for a ship's name, ability, direction text and count.
 */
using System;
using Newtonsoft.Json;

/// <summary>
/// Контейнер для данных о корабле
/// </summary>
public class ShipParams
{
	public String Name;

	public string Ability;

	public string Direction;

	public int Count;
}
