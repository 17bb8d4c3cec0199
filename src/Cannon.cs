/*
 * A ship's cannon; CannonHandler turns it toward the target and then fires it.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
	public void Fire()
	{
		Debug.Log("Cannon fired");
	}
}
