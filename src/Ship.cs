/*
 * A ship on the grid, whose head cell PositionP, Direction and BodyLength fix every body cell;
 * Bounds, On and BufferArea are all worked out from these. Unity's mouse callbacks on the collider
 * are passed on as the MouseDown, MouseDrag and MouseUp events only while
 * InGameController.permissionCollider is set. Turning Dragging on makes the ship follow the Level
 * mouse position that matches its length. Health comes from a HealthProvider on the same object;
 * when it runs out, the ship drops its input handlers, is made visible and raises Dead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Ship : MonoBehaviour
{
	public enum Orientation
	{
		Horizontal,
		Vertical
	}

	public string Name;
	public bool IsFake;
	public bool Fixed;
	public Orientation direction;
	public HealthProvider Health;
	public event Action<Ship> Dead;
	public event Action<Ship> MouseDown;
	public event Action<Ship> MouseDrag;
	public event Action<Ship> MouseUp;

	[Range(1, 5)]
	public int BodyLength;

	public AbilityHandler AbilityHandler
	{
		get { return this.GetComponent<AbilityHandler>(); }
	}

	public Point SpawnCoords { get; set; }
	public Point PositionP { get; set; }
	public bool IsOnField { get; set; }

	public Orientation Direction
	{
		get { return direction; }
		// Ignored when Fixed; fake ships only store the value, because they have no transform to
		// rotate.
		set
		{
			if (!Fixed)
			{
				direction = value;
				if (!IsFake)
				{
					this.transform.rotation = GetQuaternion();
				}
			}
		}
	}

	public bool Dragging
	{
		get { return this.MouseDrag != null; }
		// Either value first removes every MouseDrag subscriber, not only the ship's own; true
		// then adds SelfMouseDrag back, so the getter reports true.
		set
		{
			MouseDrag = null;
			if (value)
			{
				MouseDrag += SelfMouseDrag;
			}
		}
	}

	void Awake()
	{
		// An empty handler keeps Dead non-null, so Dead(this) below needs no null check.
		Dead += delegate { };

		Health = this.GetComponent<HealthProvider>();
		Health.NoHp += delegate
		{
			this.MouseUp = null;
			this.MouseDown = null;
			this.MouseDrag = null;
			this.Visible(true);
			Dead(this);
		};
	}

	public void Wound()
	{
		Health.Injure();
	}

	public bool On(Point p)
	{
		return p.Between(this.Bounds.First(), this.Bounds.Last());
	}

	/// <summary>
	/// Head and tail cells: a 3-long horizontal ship gives PositionP.Add(0,0) and
	/// PositionP.Add(2,0), and a vertical one gives PositionP.Add(0,0) and PositionP.Add(0,-2).
	/// </summary>
	public List<Point> Bounds
	{
		get
		{
			List<Point> res = new List<Point>();
			res.Add(NthBodyPoint(0));
			res.Add(NthBodyPoint(BodyLength - 1));
			return res;
		}
	}

	public static Ship Fake(int body)
	{
		Ship ship = new Ship();
		ship.BodyLength = body;
		ship.IsFake = true;
		return ship;
	}

	void SelfMouseDrag(object sender)
	{
		// Lengths outside 1 to 5 match no case, and the ship does not move.
		switch (this.BodyLength)
		{
			case 1:
				this.PositionV(Level.MousePosition);
				break;
			case 2:
				this.PositionV(Level.MousePositionTwo);
				break;
			case 3:
				this.PositionV(Level.MousePositionThree);
				break;
			case 4:
				this.PositionV(Level.MousePositionFour);
				break;
			case 5:
				this.PositionV(Level.MousePositionFive);
				break;
		}
	}

	void OnMouseDown()
	{
		if (InGameController.permissionCollider)
		{
			if (this.MouseDown != null)
				this.MouseDown(this);
		}
	}

	void OnMouseDrag()
	{

		if (InGameController.permissionCollider)
		{
			if (this.MouseDrag != null)
				this.MouseDrag(this);
		}
	}

	public void Highlight(bool val)
	{
		SpriteRenderer[] imgs = this.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer img in imgs)
		{
			img.color = val ? new Color(1, 1, 0) : new Color(1, 1, 1);
		}
	}

	void OnMouseUp()
	{
		if (InGameController.permissionCollider)
		{
			if (this.MouseUp != null)
				this.MouseUp(this);
		}
	}

	/// <summary>
	/// Поменять ориентацию корабля
	/// </summary>
	public void ToggleOrientation()
	{
		int d = (int)this.direction;
		// Horizontal is 0 and Vertical is 1, so XOR with 1 flips between them; going through
		// Direction keeps the Fixed check and the rotation update.
		this.Direction = (Orientation)(d ^ 1); // Xor
	}

	public Point NthBodyPoint(int n)
	{
		return !this.direction.Equals(Orientation.Horizontal) ? this.PositionP.Add(0, -n) : this.PositionP.Add(n, 0);
	}

	public Quaternion GetQuaternion()
	{
		var imgRot = this.GetComponent<Transform>().rotation;
		// Генерируем кватернион из эйлеровых углов
		imgRot.eulerAngles = new Vector3(x: 0, y: 0, z: -90);
		return !this.direction.Equals(Orientation.Horizontal) ? Quaternion.identity : imgRot;
	}

	public IEnumerable<Point> BufferArea
	{
		get
		{
			var hashMap = new Dictionary<Orientation, Func<int, int, Point>>
			{
				{Orientation.Horizontal, (i, j) => this.PositionP.Add(j,-i)},
				{Orientation.Vertical, (i, j) => this.PositionP.Add(i,-j)}
			};

			// Yields 3 × (BodyLength + 2) cells, made of three rows across the ship plus one cell
			// past each end, the ship's own cells included; a 2-long ship gives 12. The iterator
			// is lazy, so each enumeration uses the current position and direction.
			for (int i = -1; i <= 1; i++)
			{
				for (int j = -1; j < this.BodyLength + 1; j++)
				{
					var callBack = hashMap[this.direction];
					yield return callBack(i, j);
				}
			}
		}
	}
}
