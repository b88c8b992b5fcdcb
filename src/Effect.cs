/*
 * Base class for timed effects. Update measures the frame time and calls the virtual Fresh only
 * while alive is set and the game is not paused. The static scene references and lists depend on
 * SetEffect having run first. age counts game time from Start, while lastFreshTimeSpan uses
 * wall-clock time.
 */
using System;
using UnityEngine;

public class Effect : BELNODORObject
{
    protected static GameObject enemies;
    protected static GameObject friends;
    protected static GameObject effects;
    protected static Wizard wizard;

    public System.TimeSpan age { // how old is this effect..?
        get { return (GamePlace.GetTime() - startTime); }
    }

    System.TimeSpan startTime; //when starts this effect

    /// <summary>
    /// Subclasses set this once they are configured, and Fresh does not run before then.
    /// </summary>
    public bool alive;

    System.DateTime lastFreshTime;
    protected System.TimeSpan lastFreshTimeSpan;

    void Start()
    {
        //jen na zacatku nastavim pomocne promene, ktere pak pouzivaji deti... protoze pri tvorbe nemam jeste cas
        //musim to udelat z venku
        lastFreshTime = System.DateTime.Now;
        lastFreshTimeSpan = new TimeSpan(0);
        startTime = GamePlace.GetTime();
    }
    public static void SetEffect()
    {
        effects = GameObject.Find("Effects");
        enemies = GameObject.Find("Enemies");
        friends = GameObject.Find("Friends");
        wizard = GameObject.Find("Wizard").GetComponent<Wizard>();
    }

    /// <summary>
    /// Each access searches the hierarchy again and builds a new array.
    /// </summary>
    protected static Person[] enemyList
    {
        get
        {
            return enemies.GetComponentsInChildren<Person>();
        }
    }

    protected static Person[] friendList
    {
        get
        {
            return friends.GetComponentsInChildren<Person>();
        }
    }

    /// <summary>
    /// Only stops animators; Fresh is already skipped through GamePlace.Pause.
    /// </summary>
    public static void PauseEffects(bool pause)
    {
        Animator[] animators = GameObject.Find("Effects").GetComponentsInChildren<Animator>();
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].speed = pause ? 0 : 1;
        }
    }

    public void Determinate()
    {
        Destroy(this.gameObject);
    }

    void Update()
    {
        // Measured every frame even while paused or not alive, so the first Fresh after a pause
        // sees only one frame's span.
        lastFreshTimeSpan = (System.DateTime.Now - lastFreshTime);
        lastFreshTime = System.DateTime.Now;
        if (alive && !GamePlace.Pause)
        {
            Fresh();
        }
    }

    protected virtual void Fresh()
    {

    }
}

/// <summary>
/// Damage types of Person.Atacked.
/// </summary>
public enum AtackType
{
	NONE,
	PLAIN,
	FIRE,
	WATER,
	POISON
}
