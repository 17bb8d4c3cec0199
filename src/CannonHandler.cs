/*
 * Spawns one cannon under each configured placeholder at Start, then turns the cannons toward
 * targets; ShotTo turns a random cannon and fires it once the turn ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CannonHandler : MonoBehaviour
{
	[Serializable]
	public class Settings
	{
		public Cannon CannonPrefab;
		public GameObject CannonPlaceholder;
	}

	public List<Settings> Cannons = new List<Settings>();


	private List<Cannon> cannonInstances;

	public void ShotTo(Vector3 target)
	{
		var shooter = ListHelper.Random(cannonInstances);

		TransitionHelper.SmoothRotate(shooter, target, new TransitionConfig(20), () =>
		{
			shooter.Fire();
		});
	}

	public void RotateCannonsTo(Vector3 target)
	{
		foreach(var cannon in cannonInstances)
		{
			TransitionHelper.SmoothRotate(cannon, target, new TransitionConfig(20));
		}
	}
		
	/// <summary>
	/// Deactivating the placeholders also hides the spawned cannons, because they are children of
	/// the placeholders.
	/// </summary>
	public void HideCannons()
	{
		foreach(var cannon in Cannons)
		{
			cannon.CannonPlaceholder.SetActive(false);
		}
	}

	private void Start()
	{
		cannonInstances = new List<Cannon>();

		foreach(var set in Cannons)
		{	
			var cannon = Instantiate(set.CannonPrefab, Vector3.zero, Quaternion.identity);
			// Passing false keeps the zero position and identity rotation local to the
			// placeholder.
			cannon.transform.SetParent(set.CannonPlaceholder.transform, false);
			cannonInstances.Add(cannon);
		}		
	}
}
