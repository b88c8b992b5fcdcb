/*
 * Runs a vertical menu column that slides into view, scrolls under mouse or touch drag with fling
 * and elastic limits, and slides back out. Set fixes the parking and limit positions. SlideIn and
 * SlideOut change the state that Update advances each frame, using wall-clock milliseconds.
 * ButtonDown, ButtonDrag and ButtonUp from ButtonBar call the column's own mouse handlers first,
 * so pressing a button also starts a scroll. Releasing an uncancelled press toggles the selected
 * button name, and SelectChanged turns that into ShowDialog or MenuDialog.DialogOut. Subclasses
 * fill in StartUp, ShowDialog and PushBigButton.
 */
using UnityEngine;
using System;

public class MenuColumn : ButtonBar
{
    /// <summary>
    /// az oszlop aktiv allapota 
    /// itt adatagon
    /// </summary>
    public const int ACTIVE = 1;
    /// <summary>
    /// Update handles these states. SLIDING_IN moves down until y reaches topPoint.y and then
    /// becomes ACTIVE. SLIDING_OUT moves up until y reaches outPoint.y and then becomes NOT_ACTIVE.
    /// NOT_ACTIVE does nothing.
    /// </summary>
    public const int SLIDING_IN = 2;
    public const int SLIDING_OUT = 3;
    public const int NOT_ACTIVE = 4;
    
    //érteke ACTIVE varia bles ertek
    int state; 

	/// <summary>
	/// Set fills these positions. In Update, topPoint.y is the lowest y the column may rest at and
	/// bottomPoint.y the highest.
	/// </summary>
	Vector3 outPoint;
	Vector3 topPoint;
	Vector3 bottomPoint;

    /// <summary>
    /// Column y and normalized pointer y taken at press time; OnMouseDrag places the column
    /// relative to these two values.
    /// </summary>
    float firstY;
    float firstMouseY;
    float speed; //savozashoz
    float dragSpeed; //srájhoz
    /// <summary>
    /// lastY and lastDrag are sampled at most once every 25 ms while dragging, to measure
    /// dragSpeed.
    /// </summary>
    float lastY;
    DateTime lastDrag;
    //meliyk gomb van kimandalva

    String selectedButton;

    /// <summary>
    /// The object ButtonDown enlarged, which ButtonDrag shrinks back if the press turns into a
    /// scroll.
    /// </summary>
    GameObject button;

    /// <summary>
    /// True from an unlocked press until the release, or until the pointer moves far enough to
    /// cancel the press.
    /// </summary>
    bool buttonDown;
    public int State
	{
		get {
			return state; }

				}
    /// <summary>
    /// Time of the previous Update. Every speed in this class is in units per millisecond of this
    /// wall-clock difference.
    /// </summary>
    DateTime lastUpdate;
    /// <summary>
    /// Jumps straight to ACTIVE, with no slide and without touching the collider.
    /// </summary>
    public void Activate()
    {
        state = ACTIVE;
    }

    void Start()
    {
        selectedButton = String.Empty; //selectedbutton-ban tároljuk hogy melyik gombot nyomtuk meg utoljara ha elcsusztunk rola akkor resetelodik
        buttonDown = false;
        dragSpeed = 0;
        lastDrag = DateTime.Now;
        // Runs after the base fields are reset, so subclasses can build their display here.
        StartUp();
    }

    public virtual void StartUp()
    {
    }

    void Update()
    {
        DateTime now = DateTime.Now;
        float deltaTime = (float)(now - lastUpdate).TotalMilliseconds;
        lastUpdate = now;
        switch (state)
        {
            case ACTIVE:
                float pullBack = 0f;
                // Example: speed 0.002 over a 16 ms frame moves the column 0.032 units.
                float newY = transform.localPosition.y + ((speed * deltaTime));
                if (newY < topPoint.y)
                {
                    // Elastic pull toward the limit. Example: 0.4 units past topPoint at 16 ms
                    // gives pullBack 0.4 × 0.005 × 16 = 0.032 upward, and speed is multiplied by
                    // 0.98² = 0.9604.
                    pullBack = ((topPoint.y - newY) * 0.005f * deltaTime);
                    // Beyond one unit of overshoot the fling stops and the column is held exactly
                    // one unit past the limit.
                    if (topPoint.y - newY > 1)
                    {
                        speed = 0;
                        pullBack = topPoint.y - newY - 1;
                    }
                    else
						speed *= Mathf.Pow(0.98f, 2f);

				}
				// Mirror of the lower limit. Here pullBack is negative and moves the column down
				// toward bottomPoint.y.
				if (newY > bottomPoint.y)
                {
                    pullBack = ((bottomPoint.y - newY) * 0.005f * deltaTime);
                    if (bottomPoint.y - newY < -1)
                    {
                        speed = 0;
                        pullBack = bottomPoint.y - newY + 1;
                    }
                    else
						speed *= Mathf.Pow(0.98f, 2f);

				}
				transform.localPosition = new Vector3(transform.localPosition.x, newY + pullBack, 5.0f);
				// Friction depends on elapsed time: at 16 ms per frame speed keeps 0.996^16 ≈
				// 0.938 of its value.
				speed *= Mathf.Pow(0.996f, deltaTime); // együtthatóval lelassítjuk az oszlop * a kontrolera lebegést 
				break;
            case SLIDING_IN:
                if (transform.localPosition.y > topPoint.y)
                {
                    // Step per millisecond grows with the distance left, capped at 0.06. Example:
                    // 4 units above top gives 0.007 + 0.02 = 0.027, so 0.432 units in a 16 ms
                    // frame. The cap applies from about 10.6 units away.
                    float step = 0.007f + ((transform.localPosition.y - topPoint.y) / 200);
                    if (step > 0.06f)
                        step = 0.06f;
                    transform.localPosition -= new Vector3(0, step * deltaTime, 0);
                }
                else
                {
                    // The collider comes back only on arrival; SlideOut(false) turns it off.
                    GetComponent<Collider2D>().enabled = true;
                    state = ACTIVE;
                }
                break;
            case SLIDING_OUT:
                if (transform.localPosition.y < outPoint.y)
                {
                    // Uncapped step. Example: 2 units below outPoint gives 0.001 + 0.01 = 0.011
                    // per ms.
                    float step = 0.001f + ((outPoint.y - transform.localPosition.y) / 200);

                    // Subtracting a negative y offset moves the column up.
                    transform.localPosition -= new Vector3(0, -step * deltaTime, 0);
                }
                else
                {
                    // On arrival y is reduced by outPoint.y − 10. For example, y 12 with
                    // outPoint.y 12 ends at y 10.
                    transform.localPosition -= new Vector3(0, outPoint.y - 10, 0);
                    state = NOT_ACTIVE;
                }
                break;
            case NOT_ACTIVE:
                break;
        }
    }

    /// <summary>
    /// Must run before SlideIn, because both slides and the limits read outPoint. It leaves the
    /// column NOT_ACTIVE, 10 units above outPoint.
    /// </summary>
    public void Set(float spaceHeight, float boardHeight,Vector3 outPoint)
    {
        
        this.outPoint = outPoint;
        state = NOT_ACTIVE;
        if (spaceHeight > boardHeight)
            spaceHeight = boardHeight;
        // topPoint lies boardHeight below outPoint, shifted by the gap between
        // BELNODORObject.OrtographicHeight and the camera's current orthographic size.
        topPoint = outPoint - new Vector3(0, boardHeight + (BELNODORObject.OrtographicHeight - Camera.main.orthographicSize), 0);
        
        // spaceHeight was clamped to boardHeight first. For example, 12 and 8 give a bottomPoint 8
        // below outPoint.
        bottomPoint = outPoint - new Vector3(0, spaceHeight, 0);
		transform.localPosition = (outPoint + new Vector3 (0, 10f, 0)); 
    }


	/// <summary>
	/// An empty name means nothing is selected, so the open dialog is closed instead of a new one
	/// shown.
	/// </summary>
	void SelectChanged(string buttonName, GameObject button)
    {
        if (buttonName != String.Empty)
        {
            ShowDialog( buttonName, button);
        }
        else
        {
            MenuDialog.DialogOut();
        }
    }

    /// <summary>
    /// The base version shows nothing; subclasses build their dialogs here.
    /// </summary>
    protected virtual void ShowDialog(string buttonName, GameObject button)
    {

    }

    /// <summary>
    /// Starts the slide from outPoint at z 5; Update then moves the column down to topPoint.y.
    /// </summary>
    public virtual void SlideIn()
    {
        state = SLIDING_IN;
		transform.localPosition = new Vector3 (outPoint.x, outPoint.y, 5.0f);
    }

    /// <summary>
    /// The quick path moves the column and goes straight to NOT_ACTIVE. The slow path stops
    /// scrolling, moves to z 20, disables input, and deselects (which closes the dialog) before
    /// animating out.
    /// </summary>
    public virtual void SlideOut(bool quick)
    {
        if (quick)
        {
            transform.localPosition -= new Vector3(0, outPoint.y - 100, 0);
            state = NOT_ACTIVE;
        }
        else
        {
            speed = 0;
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 20.0f);
            GetComponent<Collider2D>().enabled = false;
            Deselect();
            state = SLIDING_OUT;
        }
    }

    /// <summary>
    /// For item indices 0–9, shows each gold marker whose item can be bought, then sets the two
    /// highlight sprites. GameObject.Find returns null for a missing name, so each of the thirty
    /// lookups must find an object or GetComponent throws.
    /// </summary>
    public static void ShowGold()
    {
        for (int i = 0; i < 10; i++)
        {

            GameObject goldDisClothe = GameObject.Find(i + "_Clothe_Gold");
            goldDisClothe.GetComponent<Renderer>().enabled = ClothesTable.CanYouBuyClothe(i);

            GameObject goldDisWeapon = GameObject.Find(i + "_WeaponButon_Gold");
            goldDisWeapon.GetComponent<Renderer>().enabled = WeaponTable.CanYouBuyWeapon(i);

            GameObject goldDisStave = GameObject.Find(i + "_StaveButon_Gold");
            goldDisStave.GetComponent<Renderer>().enabled = WeaponTable.CanYouBuyStave(i);

        }
        GameObject.Find("HighlightClothes").GetComponentInChildren<SpriteRenderer>().enabled = ClothesTable.canBuyNewClothe();
        GameObject.Find("HighlightWeapons").GetComponentInChildren<SpriteRenderer>().enabled = WeaponTable.canYouBuyAnyStaveOrWeapon();
    }

	/// <summary>
	/// Shrinks the selected button by 1/1.1, clears the selection and closes the dialog. Any
	/// exception inside is caught and discarded.
	/// </summary>
	public void Deselect()
    {
        try
        {
            if (selectedButton != String.Empty)
            {
                GameObject button = GameObject.Find(selectedButton);
                ChangeScale(button, 1.0f/1.1f);
                selectedButton = String.Empty;
                SelectChanged(selectedButton, null);
            }
        }
        catch(Exception)
        { }

    }

    /// <summary>
    /// Base action for the dialog's big button only logs the item name.
    /// </summary>
    public virtual void PushBigButton(String Item)
    {
        Debug.Log(Item + " pushed");
    }

    /// <summary>
    /// Only an ACTIVE column records a drag start.
    /// </summary>
    void OnMouseDown()
    {
        if (State == MenuColumn.ACTIVE) 
        {
            // Pointer y is divided by BELNODORObject.screenHeight, so drag distances are fractions
            // of that height.
            firstMouseY = Input.mousePosition.y / BELNODORObject.screenHeight;
            firstY = transform.localPosition.y;
			lastY = transform.localPosition.y;
			// lastY was just set to the current y, so this always resets dragSpeed to 0. A plain
			// tap therefore leaves no fling speed behind.
			dragSpeed = (transform.localPosition.y - lastY) / 50;
			lastY = transform.localPosition.y;
            lastDrag = DateTime.Now;
        }
		
	}
	void OnMouseDrag()
    {
        if (State == ACTIVE)
        {
			float mouseY = Input.mousePosition.y / BELNODORObject.screenHeight;
            
            // Once the pointer has moved since the press, the fling is dropped and the pointer
            // position takes over. Until then the fling decays by 0.9 per drag event.
            if (firstMouseY != mouseY)
            {
                speed = 0;
            }
            else
                speed = speed * 0.9f;
            
            if (speed == 0)
            {
                // Example: a change of 0.1 in normalized pointer y with orthographicSize 5 moves
                // the column 0.1 × 10 = 1 unit.
                float newY = firstY + ((mouseY - firstMouseY) * Camera.main.orthographicSize * 2);
                transform.localPosition = new Vector3(transform.localPosition.x, newY, transform.localPosition.z);
                
            }
            else
                firstY = transform.localPosition.y;
                
			DateTime timeNow = DateTime.Now;
            // Example: 0.3 units moved in 30 ms gives dragSpeed 0.01 per ms, which OnMouseUp turns
            // into fling speed.
            if ((timeNow - lastDrag).TotalMilliseconds > 25)
            {
				dragSpeed = (transform.localPosition.y - lastY) / (float)(timeNow - lastDrag).TotalMilliseconds;
				lastY = transform.localPosition.y;
                lastDrag = DateTime.Now;
            }
        }
	}
    /// <summary>
    /// Hands the last measured drag speed to Update as the fling, whatever the state.
    /// </summary>
    void OnMouseUp()
    {
                    speed = dragSpeed;
	}
    /// <summary>
    /// Scans the direct children whose GameObject string contains "Locked". The last such child
    /// decides: the result is true if its SpriteRenderer is enabled. The result is also stored in
    /// the shared locked field.
    /// </summary>
    protected virtual bool isLocked(GameObject go)
    {
        locked = false;
        foreach (Transform t in go.transform)
        {
            if (t.gameObject.ToString().Contains("Locked"))
            {
                locked = false;
                SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
                if (sr.enabled)
                    locked = true;
            }
                
        }
        return locked;
    }
    /// <summary>
    /// Set by ButtonDown and read by ButtonUp to decide whether the release sound plays.
    /// </summary>
    bool locked;
    /// <summary>
    /// The scroll start is recorded even for a locked button, but only an unlocked one can be
    /// pressed and selected.
    /// </summary>
    public override void ButtonDown(string buttonName, GameObject go)
    {
        OnMouseDown();
        locked = isLocked(go);
        if (!locked)
        {
            buttonDown = true;
            GameObject.Find("ButtonSoundDown").GetComponent<AudioSource>().Play();
            // An already selected button is not enlarged again, because it is still scaled up from
            // its earlier selection.
            if (selectedButton != buttonName)
            {
                button = GameObject.Find(buttonName);
                ChangeScale(button, 1.1f);
            }
        }
    }

    public override void ButtonDrag(string buttonName, GameObject go)
    {
        OnMouseDrag();
        if (buttonDown)
        {
            float mouseY = Input.mousePosition.y / BELNODORObject.screenHeight;
            // Moving more than 0.025 of the normalized height turns the press into a scroll and
            // undoes the enlargement.
            if (Math.Abs(mouseY - firstMouseY) > 0.025f)
            {
                if (selectedButton != buttonName)
                {
                    ChangeScale(button, 1.0f/1.1f);
                }
                buttonDown = false;
            }
        }
    }
    /// <summary>
    /// Scaling by 1.1 and then by 1/1.1 returns the object to its earlier size, within float
    /// rounding.
    /// </summary>
    protected virtual void ChangeScale(GameObject go, float mult)
    {
        go.transform.localScale = new Vector3( go.transform.localScale.x * mult, go.transform.localScale.y * mult, go.transform.localScale.z * mult);
    }
    public override void ButtonUp(string buttonName, GameObject go)
    {

        OnMouseUp();
        // Only a press that was not cancelled by dragging changes the selection.
        if (buttonDown)
        {
            if (!locked)
            {
                GameObject.Find("ButtonSoundUp").GetComponent<AudioSource>().Play();
                
                
            }
            buttonDown = false;
            // Example: with A selected, pressing B enlarged B in ButtonDown, so shrinking A here
            // leaves only B large. Pressing A again was never enlarged, so this returns A to
            // normal size.
            if (selectedButton != string.Empty)
            {
                GameObject selectButton = GameObject.Find(selectedButton);
                ChangeScale(selectButton, 1.0f/1.1f);
            }
            // Pressing the selected button again clears the selection, which closes the dialog.
            if (selectedButton != buttonName)
            {
                selectedButton = buttonName;
            }
            else
            {
                selectedButton = String.Empty;
            }
            SelectChanged(selectedButton, go);
        }

    }
}
