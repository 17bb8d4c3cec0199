/*
 * Tracks a ship's hit points, starting from its body length. On reaching zero it switches to the
 * dead sprite, hides the cannons, plays a sound and raises NoHp.
 */
using System;
using UnityEngine;

public class HealthProvider : MonoBehaviour
{
    public SpriteRenderer spriteHandler;
    public Sprite alive;
    public Sprite dead;

    public int Value { get; private set; }

    public event Action NoHp;

    private Ship handler;
    private CannonHandler cannonMaster;

    private void Awake()
    {
        handler = GetComponent<Ship>();
        cannonMaster = GetComponent<CannonHandler>();
        // Needs a Ship on the same object; a ship of length 3 dies after three default Injure()
        // calls.
        Value = handler.BodyLength;

        spriteHandler.sprite = alive;
    }

    /// <summary>
    /// Runs on every Injure, so hits on a ship already at zero or below repeat the whole death
    /// sequence.
    /// </summary>
    private void CheckHealth()
    {
        if (Value <= 0)
        {
			spriteHandler.sprite = dead;

            if (cannonMaster != null)
                cannonMaster.HideCannons();


			if(SoundScript._voiceOnOff == true)
			{
				ButtonClickedSound.sdSound.Play();
			}


            OnNoHp();
        }
    }

    public void Injure(int damage = 1)
    {
        Value -= damage;

        CheckHealth();
    }

    private void OnNoHp()
    {
        if (NoHp != null)
        {
            // The vibration and the log happen only when NoHp has a subscriber.
            NoHp();

            if (Vibration._vibroOnOff == true)
            {
                Vibration.Vibrate(100);
            }

            Debug.Log("Ship has no hp");
        }
    }

    public bool Dead
    {
        get{ return !Alive; }
    }

    public bool Alive
    {
        get{ return Value > 0; }
    }
}
