/*
 * Runs the ship placement phase. It shows the prepare panel and the field, takes the dock's ships,
 * and lets the player drag them onto the field within the mission's deck limit, rotate them, clear
 * the field or auto-place the rest. Ship mouse events and panel buttons are wired here, and a ship
 * dropped where it cannot go is sent back to the dock. Play fills the rest of the deck budget with
 * random copies, places every unplaced ship, unhooks the drag handlers and raises Done. InitField
 * must be called after construction, since it creates the ship list that the handlers use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PrepareManager
{
	public event Action Done;

	private bool _rotationMode;

	private List<Ship> _ships;
	private IDock _dock;
	private PreparingPanel _prepearePanel;
	private Field _field;
    private bool _advancedMode;

    public static float timeForWhile;

	public PrepareManager()
	{
		_dock = Level.Dock;
		// The panel is read from PanelHolder.Current only after Set switches to the prepare panel.
		PanelHolder.Set(Panels.Prepare);

		_prepearePanel = PanelHolder.Current as PreparingPanel;

		
		_prepearePanel.Play += PreparingPanel_PlayClick;
		_prepearePanel.RemoveShips += PreparingPanel_RemoveShipsClick;
		_prepearePanel.Rotate += PreparingPanel_RotateClick;
        _prepearePanel.AutoLocate += PreparingPanel_AutoLocateClick;

        _advancedMode = false;
    }

	public void InitField(Field f)
	{
		_ships = new List<Ship>();
		_field = f;

		MonoBehelper.PositionV(_field, new Vector3(-6.75f, 1.48f));
		MonoBehelper.Visible(_field, true);
        MonoBehelper.Visible(_prepearePanel, true);

		_dock.InitShipsForPlayer();

		foreach(Ship ship in _dock.Ships)
		{
		    HandleShip(ship);
		    // Stays true once the name of any dock ship contains "Advanced".
		    _advancedMode |= ship.name.Contains("Advanced");
		}
	}

	private void HandleShip(Ship ship)
	{
	    ship.MouseDown += Ship_MouseDown;
	    ship.MouseUp += Ship_MouseUp;
	    ship.Dragging = true;
	    MonoBehelper.Visible(ship, true);

	    _ships.Add(ship);
	}

	private void Ship_MouseDown(Ship sender)
	{
		// Lifting a placed ship first takes it off the field, so it can be dropped somewhere else.
		if (sender.IsOnField)
			RemoveFromField(sender);
	}

	private void Ship_MouseUp(Ship sender)
	{
		SetOrReturn(sender);
	}

	private void HideUnusedShips()
	{
		foreach (Ship ship in _ships.Where(s => !s.IsOnField))
			MonoBehelper.Visible(ship, false);
	}
	
	private void PreparingPanel_PlayClick()
	{
		// Unplaced ships are spawned before the drag handlers are removed, and Done is raised
		// last.
		SpawnRestShips();
		UnsubscribeShips();
        HideButtons();
        RotationMode(false);	

		OnDone();
		InGameController.gameMode = true;
		InGameLocalisation.ChangeShipsNdTurnTxt ("YourMove");

		if (InGameLocalisation.textSkill == true)
		{
			InGameLocalisation.ChangeTxtSkill ("NoneSkill");

			PanelAboutSkills.abSkills.SetActive (true);
			InGameController.permissionCollider = false;
			AppodealAds.Unity.Api.Appodeal.hide(16);
		}
		else if(InGameLocalisation.textSkill == false)
		{
			InGameLocalisation.ChangeTxtSkill ("prost");
		}
    }

	private void PreparingPanel_RemoveShipsClick()
	{
		RemoveShips();
	}

	private void PreparingPanel_RotateClick()
	{
		RotationMode(!_rotationMode);
	}


    private void PreparingPanel_AutoLocateClick()
    {
        // Accepts at most one auto-placement per half second of real time; timeForWhile is static,
        // so every instance shares this limit.
        if (timeForWhile + 0.5f < Time.realtimeSinceStartup)
        {
            timeForWhile = Time.realtimeSinceStartup;
            AutoLocateCode();
        }
        Debug.Log("AutoBtn clicked");
    }

    private void AutoLocateCode()
    {
		// When every ship is already placed, the field is cleared so the whole fleet is placed
		// again; otherwise only the unplaced ships are.
		if(_ships.All(s => s.IsOnField))
		{
			_field.Reset();
			foreach(Ship ship in _ships)
			{
				ship.IsOnField = false;
			}
		}
		
        SpawnRestShips();   
    }

    private void RemoveFromField(Ship ship)
    {
        _field.Remove(ship);
    }

    private void SetOrReturn(Ship ship)
    {
        if (CanSet(ship))
            return;

        _dock.ReturnBack(ship);
    }

    private void GetCopyOf(Ship ship)
    {
        if (DuplicateRequired(ship))
        {
            var copy = _dock.Duplicate(ship);
            if (copy != null)
                HandleShip(copy);
        }
    }

    private bool CanSet(Ship ship)
	{
		int deckCount = _ships.Where(s => s.IsOnField).Sum(s => s.BodyLength);
        // With a limit of 20 and 17 decks placed, a 4-deck ship is rejected, and && then skips
        // TrySet.
        bool limitIsNotReached = MissionFactory.Current.Limit >= deckCount + ship.BodyLength;
		return limitIsNotReached && _field.TrySet(ship);
    }

    private bool DuplicateRequired(Ship ship)
	{
	    // An idle ship with the same name is shown instead of making a copy.
	    var same = _ships.Where(s => !s.IsOnField).FirstOrDefault(s => s.Name.Equals(ship.Name));
		if (same != null)
		{
			MonoBehelper.Visible(same, true);
			return false;
		}
		
		return true;
    }

    private void SpawnRestShips()
    {
        FillShipsToMaxDeckCount();

        foreach (var ship in _ships)
            MonoBehelper.Visible(ship, true);

        _field.SpawnShips(_ships.Where(s => !s.IsOnField));
    }

    private void FillShipsToMaxDeckCount()
    {
        int deckCount = _ships.Sum(s => s.BodyLength);
        // Adds random copies while some ship length still fits the limit. With a limit of 20 and
        // 18 decks, only ships of length 1 or 2 qualify, and random picks that do not fit are
        // skipped.
        while (_ships.Any(s => s.BodyLength + deckCount <= MissionFactory.Current.Limit))
        {
            var randomShip = ListHelper.Random(_ships);
            Debug.Log("still random");
            if (randomShip.BodyLength + deckCount > MissionFactory.Current.Limit)
                continue;
            var copy = _dock.Duplicate(randomShip);
            if (copy != null)
            {
                HandleShip(copy);
                deckCount += copy.BodyLength;
            }
        }
    }

    private void UnsubscribeShips()
    {
        foreach (var ship in _ships)
        {
            ship.Dragging = false;
            ship.MouseUp -= Ship_MouseUp;
            ship.MouseDown -= Ship_MouseDown;
        }
    }

    private void HideButtons()
    {
		PanelHolder.Set(Panels.None);
    }

    public void showButtons()
    {
        MonoBehelper.Visible(_prepearePanel);
    }

    private void RemoveShips()
    {
        foreach (Ship ship in _ships)
        {
            ship.Direction = Ship.Orientation.Horizontal;
            // Each ship turns horizontal and slides back to its dock spot over 200 ms before the
            // field is reset.
            TransitionHelper.SmoothMove(ship, _dock.PointToVector(ship.SpawnCoords), new TransitionConfig(TimeSpan.FromMilliseconds(200)));
            ship.IsOnField = false;
        }

        _field.Reset();
    }

    private void RotationMode(bool val)
    {
        foreach (Ship ship in _ships.Where(s => !s.Fixed))
        {
            ship.Highlight(val);

            if(val)
                ship.MouseDrag += Rotator;
            else
                ship.MouseDrag -= Rotator;
        }

        _rotationMode = val;
    }

    /// <summary>
    /// One drag rotates the ship once and ends rotation mode, so each Rotate press allows one turn.
    /// </summary>
    private void Rotator(Ship sender)
    {
        sender.ToggleOrientation();
        RotationMode(false);
    }

    private void OnDone()
    {
        if (Done != null)
            Done();
    }

	private bool AllShipsOnField
	{
		get { return _ships.All(s => s.IsOnField); }
	}
}
