using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A lock shown on one gem of the board (a copy of GemLockUpSprite or GemLockDownSprite, hung on
/// the gem). The static part is the registry of locked cells, keyed like GemFrame's gemArray: x is
/// the row and y the column. A locked gem still slides with its line and takes its lock along,
/// but GemFrame.Drag keeps it on the board and checkJoin never joins it as a corner; as the centre
/// of a join it loses its lock.
/// </summary>
public class GemLock : MonoBehaviour {

	private static List<GemLock> locks = new List<GemLock>();

	private GemPosition pos;
	/// <summary>
	/// Game time at which the lock opens. A timer of 0 keeps it until its gem is joined.
	/// </summary>
	private TimeSpan end;
	private bool opening;

	public static void NewLock(Gem gem, GemPosition pos, int timer)
	{
		GameObject lockObject = GamePlace.NewPrefabInstance(GameObject.Find(gem.OrientationUp ? "GemLockUpSprite" : "GemLockDownSprite"));
		lockObject.transform.parent = gem.transform;
		lockObject.transform.localPosition = new Vector3(0,0,-1);
		lockObject.transform.localScale = new Vector3(1,1,1);
		GemLock gemLock = lockObject.GetComponent<GemLock>();
		gemLock.pos = pos;
		gemLock.end = timer > 0 ? GamePlace.GetTime()+TimeSpan.FromSeconds(timer) : TimeSpan.MaxValue;
		gemLock.opening = false;
		locks.Add(gemLock);
	}

	/// <summary>
	/// Locks destroyed with their scene count no more.
	/// </summary>
	private static GemLock Find(int x, int y)
	{
		return locks.Find(gemLock => gemLock != null && gemLock.pos.Equals(x, y));
	}

	public static bool IsLocked(int x, int y)
	{
		return Find(x, y) != null;
	}

	/// <summary>
	/// The gem at (x, y) slid to newPos. GemFrame.Drop moves the gems in an order in which no
	/// lock is moved twice.
	/// </summary>
	public static void ChangePos(int x, int y, GemPosition newPos)
	{
		GemLock gemLock = Find(x, y);
		if (gemLock != null)
			gemLock.pos = newPos;
	}

	/// <summary>
	/// The gem at (x, y) was joined: its lock goes.
	/// </summary>
	public static void Delete(int x, int y)
	{
		GemLock gemLock = Find(x, y);
		if (gemLock != null)
		{
			locks.Remove(gemLock);
			Destroy(gemLock.gameObject);
		}
	}

	/// <summary>
	/// A new game: every lock goes.
	/// </summary>
	public static void Restart()
	{
		foreach (GemLock gemLock in locks)
			if (gemLock != null)
				Destroy(gemLock.gameObject);
		locks.Clear();
	}

	/// <summary>
	/// The end of the opening animation (Child.DeytroyParent, which then destroys the lock).
	/// </summary>
	public void Unlocked()
	{
		locks.Remove(this);
	}

	void Update ()
	{
		// The timer runs in game time, so it stops while the game is paused.
		if (!opening && GamePlace.GetTime() >= end)
		{
			opening = true;
			GetComponent<Animator>().SetTrigger("unlock");
		}
	}
}
