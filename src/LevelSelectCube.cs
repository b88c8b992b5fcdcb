/*
 * Drives a rotating cube for choosing a level, where each 90 degrees of y-rotation is one face.
 * The stage index is (angle + 45) / 90, so the angle is rounded to the nearest face. Arrow buttons
 * set an angular speed, and mouse drags set a temporary offset plus a release speed. Update turns
 * the cube by that speed on a wall clock, slows it down, pulls it toward the nearest face, clamps
 * the angle to -20..740 and calls ShowSprites. ShowSprites cross-fades the face sprites, drives
 * the medal animator and, when the face band changes, calls FreshSides to show locked or unlocked
 * level sprites from the save. The static SelectedStage, Unlocked and InDemoGame read the shared
 * angle.
 */
using UnityEngine;
using System;

public class LevelSelectCube : ButtonBar
{
	/// <summary>
	/// lN is level N and lNL is its locked sprite; level 1 has no locked sprite. cs1 to cs4 are
	/// coming-soon overlays that cycle across the faces.
	/// </summary>
	SpriteRenderer l1, l2, l2L, l3, l3L, l4, l4L, l5, l5L, l6,
		l6L, l7, l7L, l8, l8L, l9, l9L, cs1, cs2, cs3, cs4;
    /// <summary>
    /// Wall-clock time of the last step that Update processed. Stepping uses DateTime rather than
    /// the engine's frame delta.
    /// </summary>
    DateTime lastUpdate;
    /// <summary>
    /// Static so SelectedStage(), Unlocked() and InDemoGame() can read the angle without an instance.
    /// </summary>
    static float rotated, rotatedTemp;
    Vector3 clickPoint;
    /// <summary>
    /// Pointer positions are stored as -x / Screen.height, so moving right lowers the value and
    /// distance is measured in screen heights.
    /// </summary>
    float firstPoint, curPoint, lastDragPoint;
    DateTime lastDragTime;
    /// <summary>
    /// Update turns the cube by speed * elapsed ms * 2.2 degrees. tempSpeed is the drag velocity
    /// that becomes speed on release.
    /// </summary>
    float tempSpeed, speed;
    /// <summary>
    /// cubeState is the 90-degree band index set by ShowSprites (0 below zero). lastCubeState
    /// detects band changes, and medalFrames counts consecutive frames near a face centre.
    /// </summary>
    int cubeState, lastCubeState, medalFrames;
    /// <summary>
    /// The cube mesh's transform, which every rotation here turns.
    /// </summary>
    Transform cubeTransform;

    // Use this for initialization
    void Start()
    {
        cubeTransform = GameObject.Find("RotatingRightCube").transform;
        lastUpdate = DateTime.Now;
        // The cube starts on the saved stage. For example, selectedStage 3 gives 270 degrees,
        // which SelectedStage maps back to (270 + 45) / 90 = 3.
        rotated = _Save.saveData.CurrentStages.selectedStage * 90;
        cubeTransform.Rotate(new Vector3(0, rotated, 0));
        // rotatedTemp is static and outlives instances, so it is cleared here to drop any leftover
        // drag offset.
        rotatedTemp = 0;
        speed = 0;
        // Starting at 1 means the first ShowSprites calls FreshSides only if the start angle lies
        // outside 0..90.
        lastCubeState = 1;
        medalFrames = 0;
        l1 = GameObject.Find("level1").GetComponent<SpriteRenderer>();
        l2 = GameObject.Find("level2").GetComponent<SpriteRenderer>();
        l2L = GameObject.Find("level2_locked").GetComponent<SpriteRenderer>();
        l3 = GameObject.Find("level3").GetComponent<SpriteRenderer>();
        l3L = GameObject.Find("level3_locked").GetComponent<SpriteRenderer>();
        l4 = GameObject.Find("level4").GetComponent<SpriteRenderer>();
        l4L = GameObject.Find("level4_locked").GetComponent<SpriteRenderer>();
        l5 = GameObject.Find("level5").GetComponent<SpriteRenderer>();
        l5L = GameObject.Find("level5_locked").GetComponent<SpriteRenderer>();
        l6 = GameObject.Find("level6").GetComponent<SpriteRenderer>();
        l6L = GameObject.Find("level6_locked").GetComponent<SpriteRenderer>();
        l7 = GameObject.Find("level7").GetComponent<SpriteRenderer>();
        l7L = GameObject.Find("level7_locked").GetComponent<SpriteRenderer>();
        l8 = GameObject.Find("level8").GetComponent<SpriteRenderer>();
        l8L = GameObject.Find("level8_locked").GetComponent<SpriteRenderer>();
        l9 = GameObject.Find("level9").GetComponent<SpriteRenderer>();
        l9L = GameObject.Find("level9_locked").GetComponent<SpriteRenderer>();
        cs1 = GameObject.Find("ComingSoon1").GetComponent<SpriteRenderer>();
        cs2 = GameObject.Find("ComingSoon2").GetComponent<SpriteRenderer>();
        cs3 = GameObject.Find("ComingSoon3").GetComponent<SpriteRenderer>();
        cs4 = GameObject.Find("ComingSoon4").GetComponent<SpriteRenderer>();
		// Only levels 1 to 4 are hidden here. The others keep their scene state until falseAll
		// runs.
		l1.enabled = false;
		l2.enabled = false;
		l2L.enabled = false;
		l3.enabled = false;
		l3L.enabled = false;
		l4.enabled = false;
		l4L.enabled = false;
    }

    public override void ButtonUp(string buttonName, GameObject go)
    {
        // Restores the scale that ButtonDown shrank.
        go.transform.localScale = new Vector3(1, 1, 1);
        if (buttonName.Equals("ArrowLeft"))
        {
            // A release sets a fixed speed, which Update then decays each step. A negative speed
            // lowers the angle.
            speed = -0.55f;
        }
        if (buttonName.Equals("ArrowRight"))
        {
            speed = 0.55f;
        }
    }

    public override void ButtonDown(string buttonName, GameObject go)
    {
        go.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
    }

    void ShowSprites()
    {
        // The drag offset is included so the sprites follow a drag that is still in progress.
        float rot = rotated + rotatedTemp;
        if (rot < 0)
        {
            // Each band is 90 degrees wide; for example, rot 100 gives state 2. At 810 or more no
            // branch matches, and cubeState keeps its previous value.
            cubeState = 0;
        }
        else if (rot < 90)
        {
            cubeState = 1;
        }
        else if (rot < 180)
        {
            cubeState = 2;
        }
        else if (rot < 270)
        {
            cubeState = 3;
        }
        else if (rot < 360)
        {
            cubeState = 4;
        }
        else if (rot < 450)
        {
            cubeState = 5;
        }
        else if (rot < 540)
        {
            cubeState = 6;
        }
        else if (rot < 630)
        {
            cubeState = 7;
        }
        else if (rot < 720)
        {
            cubeState = 8;
        }
        else if (rot < 810)
        {
            cubeState = 9;
        }


        // ChangeMedal
        if ((rot + 45) % 90 > 15 && (rot + 45) % 90 < 75)
        {
            // (rot + 45) % 90 is 45 at a face centre, so the 15..75 window is within 30 degrees of
            // a centre. The medal is set to "in" only on the fourth consecutive frame there, so a
            // quick pass over a face does not trigger it.
            medalFrames++;
            if (medalFrames == 4)
                GameObject.Find("Medal").GetComponent<Animator>().SetBool("in", true);
        }
        else
        {
            // Leaving the window resets the count and sets the medal's "in" flag to false at once.
            medalFrames = 0;
            GameObject.Find("Medal").GetComponent<Animator>().SetBool("in", false);
        }

        // Fades over a 40-degree band: at rot%90 = 30 nextFaceAlpha is 0, at 70 it is 1; currentFaceAlpha
        // mirrors it, 1 at 20 and 0 at 60. Values outside 0..1 are passed as alpha unclamped.
        float nextFaceAlpha = ((rot % 90) - 30) / 40f;
        float currentFaceAlpha = (90 - (rot % 90) - 30) / 40f;
        float maxAlpha = 1.0f;

        // The four "coming soon" sprites cycle with the face, e.g. cubeState 6 gives comingSoonIndex = 1, so cs2
        // fades out and cs3 fades in.
        int comingSoonIndex = (cubeState - 1) % 4;
        SpriteRenderer currentComingSoon = comingSoonIndex == 0 ? cs1 : (comingSoonIndex == 1 ? cs2 : (comingSoonIndex == 2 ? cs3 : cs4));
        SpriteRenderer nextComingSoon = comingSoonIndex == 0 ? cs2 : (comingSoonIndex == 1 ? cs3 : (comingSoonIndex == 2 ? cs4 : cs1));
        // Overlays show only on faces past SaveData.finishedLevels and never in a demo save. For
        // example, finishedLevels 5 shows them from state 6 on.
        bool showCurrentComingSoon = cubeState > SaveData.finishedLevels && !_Save.saveData.isDemo;
        bool showNextComingSoon = cubeState + 1 > SaveData.finishedLevels && !_Save.saveData.isDemo;
        currentComingSoon.color = new Color(maxAlpha, maxAlpha, maxAlpha, showCurrentComingSoon ? currentFaceAlpha : 0);
        nextComingSoon.color = new Color(maxAlpha, maxAlpha, maxAlpha, showNextComingSoon ? nextFaceAlpha : 0);
        // Each case sets alpha on the face being left and the face being approached in the current
        // band. States 0 and 9 set no level alpha.
        switch (cubeState)
        {
            // Level 1 has no locked sprite, so only one renderer fades out here.
            case 1:
                l1.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l2L.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                l2.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                break;
            case 2:
                l2.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l2L.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l3L.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                l3.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                break;
            case 3:
                l3L.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l3.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l4L.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                l4.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                break;
            case 4:
                l4L.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l4.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l5L.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                l5.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                break;
            case 5:
                l5L.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l5.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l6L.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                l6.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                break;
            case 6:
                l6L.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l6.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l7L.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                l7.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                break;
            case 7:
                l7L.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l7.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l8L.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                l8.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                break;
            case 8:
                l8L.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l8.color = new Color(maxAlpha, maxAlpha, maxAlpha, currentFaceAlpha);
                l9L.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                l9.color = new Color(maxAlpha, maxAlpha, maxAlpha, nextFaceAlpha);
                break;
        }
        // Enabling renderers only on a band change keeps FreshSides and its save reads out of most
        // frames.
        if (cubeState != lastCubeState)
        {
            lastCubeState = cubeState;
            FreshSides();
        }
    }

    void FreshSides()
    {
        // Enables the face being left and the face ahead, each as locked or unlocked. Level N+1
        // uses its locked sprite while UnlockedStage < N. For example, UnlockedStage 2 in state 3
        // shows l3 and l4L.
        switch (cubeState)
        {
            // Past either end one face remains: case 0 hides level 2 and keeps level 1, and case 9
            // hides level 8 and shows level 9.
            case 0:
                l2.enabled = false;
                l2L.enabled = false;
                break;
            case 1:
                // falseAll runs first, so sprites from a band skipped by a fast turn do not stay
                // enabled.
                falseAll();
                l1.enabled = true;
                if (_Save.saveData.CurrentStages.UnlockedStage < 1)
                {
                    l2L.enabled = true;
                }
                else
                {
                    l2.enabled = true;
                }
                break;
            case 2:
                falseAll();
                if (_Save.saveData.CurrentStages.UnlockedStage < 1)
                {
                    l2L.enabled = true;
                }
                else
                {
                    l2.enabled = true;
                }
                if (_Save.saveData.CurrentStages.UnlockedStage < 2)
                {
                    l3L.enabled = true;
                }
                else
                {
                    l3.enabled = true;
                }
                break;
            case 3:
                falseAll();
                if (_Save.saveData.CurrentStages.UnlockedStage < 2)
                {
                    l3L.enabled = true;
                }
                else
                {
                    l3.enabled = true;
                }
                if (_Save.saveData.CurrentStages.UnlockedStage < 3)
                {
                    l4L.enabled = true;
                }
                else
                {
                    l4.enabled = true;
                }
                break;
            case 4:
                falseAll();
                if (_Save.saveData.CurrentStages.UnlockedStage < 3)
                {
                    l4L.enabled = true;
                }
                else
                {
                    l4.enabled = true;
                }
                if (_Save.saveData.CurrentStages.UnlockedStage < 4)
                {
                    l5L.enabled = true;
                }
                else
                {
                    l5.enabled = true;
                }
                break;
            case 5:
                falseAll();
                if (_Save.saveData.CurrentStages.UnlockedStage < 4)
                {
                    l5L.enabled = true;
                }
                else
                {
                    l5.enabled = true;
                }
                if (_Save.saveData.CurrentStages.UnlockedStage < 5)
                {
                    l6L.enabled = true;
                }
                else
                {
                    l6.enabled = true;
                }
                break;
            case 6:
                falseAll();
                if (_Save.saveData.CurrentStages.UnlockedStage < 5)
                {
                    l6L.enabled = true;
                }
                else
                {
                    l6.enabled = true;
                }
                if (_Save.saveData.CurrentStages.UnlockedStage < 6)
                {
                    l7L.enabled = true;
                }
                else
                {
                    l7.enabled = true;
                }
                break;
            case 7:
                falseAll();
                if (_Save.saveData.CurrentStages.UnlockedStage < 6)
                {
                    l7L.enabled = true;
                }
                else
                {
                    l7.enabled = true;
                }
                if (_Save.saveData.CurrentStages.UnlockedStage < 7)
                {
                    l8L.enabled = true;
                }
                else
                {
                    l8.enabled = true;
                }
                break;
            case 8:
                falseAll();
                if (_Save.saveData.CurrentStages.UnlockedStage < 7)
                {
                    l8L.enabled = true;
                }
                else
                {
                    l8.enabled = true;
                }
                if (_Save.saveData.CurrentStages.UnlockedStage < 8)
                {
                    l9L.enabled = true;
                }
                else
                {
                    l9.enabled = true;
                }
                break;
            case 9:
                l8.enabled = false;
                l8L.enabled = false;
                if (_Save.saveData.CurrentStages.UnlockedStage < 8)
                {
                    l9L.enabled = true;
                }
                else
                {
                    l9.enabled = true;
                }
                break;
        }
    }

    public void ChangeMedal()
    {
        // Same rounding as SelectedStage, with a 0-based stage while cubeState is 1-based. For
        // example, angle 130 gives (int)175 / 90 = 1, and the -20 clamp still gives stage 0.
        int stage = (int)(rotated + rotatedTemp + 45) / 90;
        // playableInBuild is false only for a demo save looking at a stage at or past demoLevels; then only the
        // full-game marker shows.
        bool playableInBuild = stage < SaveData.demoLevels || !_Save.saveData.isDemo;
        // A stage counts as unlocked when its index is at most UnlockedStage. The blocked text is
        // filled from GetStageUnlockStar even while it is hidden.
        bool notUnclocked = stage > _Save.saveData.CurrentStages.UnlockedStage;
        GameObject.Find("BlockedStar").GetComponent<Renderer>().enabled = notUnclocked && playableInBuild;
        GameObject.Find("BlockedText").GetComponent<Renderer>().enabled = notUnclocked && playableInBuild;
        GameObject.Find("BlockedText").GetComponent<TextMesh>().text = _Save.saveData.CurrentStages.GetStageUnlockStar(stage).ToString();
        GameObject.Find("StarsPlace").GetComponent<Renderer>().enabled = !notUnclocked && playableInBuild;

        // Each Little* renderer shows when the stored value is at or above its StageInformation
        // threshold and the stage is playable.
        int medal = _Save.saveData.CurrentStages.GetStageStar(stage);
        GameObject.Find("LittleTutorial").GetComponent<Renderer>().enabled = medal >= StageInformation.TUTORIAL_DONE && playableInBuild;
        GameObject.Find("LittleChallenge").GetComponent<Renderer>().enabled = medal >= StageInformation.CHALLENGE_DONE && playableInBuild;
        GameObject.Find("LittleGold").GetComponent<Renderer>().enabled = medal >= StageInformation.GOLD && playableInBuild;
        GameObject.Find("LittleSilver").GetComponent<Renderer>().enabled = medal >= StageInformation.SILVER && playableInBuild;
        GameObject.Find("LittleBronze").GetComponent<Renderer>().enabled = medal >= StageInformation.BRONZE && playableInBuild;
        GameObject.Find("InFullGame").GetComponent<Renderer>().enabled = !playableInBuild;
    }

    public void Enable()
    {
        // Turning input back on also refreshes the indicators and face sprites from the current
        // save.
        GetComponent<BoxCollider2D>().enabled = true;
        ChangeMedal();
        FreshSides();
    }

    public void Disable()
    {
        // Only the collider is switched off, so mouse input stops but Update keeps stepping and
        // refreshing.
        GetComponent<BoxCollider2D>().enabled = false;
    }

    public void falseAll()
    {
        // Hides every level and locked sprite. The coming-soon overlays are not touched here;
        // ShowSprites fades them by alpha.
        l1.enabled = false;
        l2.enabled = false;
        l2L.enabled = false;
        l3.enabled = false;
        l3L.enabled = false;
        l4.enabled = false;
        l4L.enabled = false;
        l5.enabled = false;
        l5L.enabled = false;
        l6.enabled = false;
        l6L.enabled = false;
        l7.enabled = false;
        l7L.enabled = false;
        l8.enabled = false;
        l8L.enabled = false;
        l9.enabled = false;
        l9L.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        DateTime now = DateTime.Now;
        // Milliseconds since the last processed step.
        float realDelta = (float)(now - lastUpdate).TotalMilliseconds;
        // Steps run only after more than 12 ms. On faster frames lastUpdate is not moved, so the
        // time adds up into the next step.
        if (realDelta > 12f)
        {
            lastUpdate = now;
            // The 50 ms cap keeps a long stall from spinning the cube far in one step.
            if (realDelta > 50f)
                realDelta = 50f;
            // For example, an arrow speed of 0.55 over 20 ms turns 0.55 * 20 * 2.2 = 24.2 degrees.
            Vector3 rotationStep = new Vector3(0, speed * (realDelta) * 2.2f, 0);
            cubeTransform.Rotate(rotationStep);
            rotated += speed * (realDelta) * 2.2f;
            float speedAbs = Mathf.Abs(speed);
            float speedSign = speed >= 0 ? 1 : -1;
            // A magnitude above 1 is clamped to 1 and not decayed in this step.
            if (speedAbs > 1)
                speedAbs = 1;
            else
            {
                // Friction grows with speed. At 0.55 the per-ms factor is 1 - sqrt(0.55)/100 ≈
                // 0.9926, about 0.862 over 20 ms. The 0.9 per 12 ms term then multiplies by about
                // 0.839, leaving speed ≈ 0.40.
                speedAbs *= Mathf.Pow(1f - Mathf.Sqrt(speedAbs) / 100f, (realDelta));
                speedAbs *= Mathf.Pow(0.9f, (realDelta) / 12f);
            }
            speed = speedAbs * speedSign;

            // Adds sin(4 * (45 + angle)) / 20, which is zero at face centres and halfway between,
            // and points toward the nearest centre elsewhere. For example, angle 10 gives
            // sin(220°)/20 ≈ -0.032, pulling back toward 0. It is added once per step and not
            // scaled by elapsed time.
            speed += Mathf.Sin((45 + rotated) * Mathf.Deg2Rad * 4) / 20f;

            //Border
            if (rotated < -20)
            {
                // Past -20 the angle is set back to exactly -20 and the speed is zeroed. The
                // transform is turned by the same amount so it matches rotated.
                speed = 0;
                rotationStep = new Vector3(0, -(rotated + 20), 0);
                cubeTransform.Rotate(rotationStep);
                rotated += -(rotated + 20);
            }
            if (rotated > 740)
            {
                // The upper stop is 740, 20 degrees past the last face centre at 720.
                speed = 0;
                rotationStep = new Vector3(0, 740 - rotated, 0);
                cubeTransform.Rotate(rotationStep);
                rotated += 740 - rotated;
            }
            // Sprites and menu buttons refresh only on processed steps, after the clamps.
            ShowSprites();
          MenuButtonBar.FreshButtons();
        }
    }

    void OnMouseDown()
    {
        clickPoint = Input.mousePosition;
        // One screen height of horizontal travel becomes 200 degrees in OnMouseDrag.
        firstPoint = -Input.mousePosition.x / Screen.height;
        lastDragPoint = firstPoint;
        lastDragTime = DateTime.Now;
        tempSpeed = 0;
    }

    void OnMouseDrag()
    {
        clickPoint = new Vector3();
        curPoint = -Input.mousePosition.x / Screen.height;
        // Any movement from the press point cancels coasting. A still pointer lets the speed decay
        // by 0.9 per drag event.
        if (curPoint != firstPoint)
            speed = 0;
        else
            speed = speed * 0.9f;
        float rotVal = (curPoint - firstPoint) * 200f;
        float rotTotal = rotVal + rotated;
        //Border
        if (rotTotal < 0)
        {
            // Below 0 the offset is damped. Within 100 degrees it is pulled back by 250 *
            // (overshoot/250)^1.2; for example, overshoot 50 gives about 36.2 back, leaving -13.8.
            // Further out the total is pinned at -18.
            if (rotTotal > -100)
                rotVal += Mathf.Pow(-rotTotal / 250f, 1.2f) * 250f;
            else
                rotVal = -rotated - 18;
        }
        // Above 720 the same damping applies up to 110 degrees over, and beyond that the total is
        // pinned at 736.7.
        if (rotTotal > 720)
        {
            if (rotTotal < 720 + 110)
                rotVal -= Mathf.Pow((rotTotal - 720) / 250f, 1.2f) * 250f;
            else
                rotVal = 736.7f - rotated;
        }
        // Sets the absolute angle instead of rotating by a delta, so rotated stays unchanged until
        // release.
        cubeTransform.localEulerAngles = new Vector3(0, rotVal + rotated, 0);
        rotatedTemp = rotVal;
        // Velocity is sampled at most every 25 ms as screen-height units per ms times 50. It has
        // the same sign as the drag offset, so the cube keeps turning the way it was dragged.
        if ((DateTime.Now - lastDragTime).TotalMilliseconds > 25)
        {
            tempSpeed = (curPoint - lastDragPoint) / (float)(DateTime.Now - lastDragTime).TotalMilliseconds;
            tempSpeed *= 50f;
            lastDragPoint = curPoint;
            lastDragTime = DateTime.Now;
        }
    }

    void OnMouseUp()
    {
        if ((clickPoint - Input.mousePosition).sqrMagnitude <= 25)
        {
        }
        // Commits the drag offset into rotated before Update takes over with the sampled speed.
        rotated += rotatedTemp;
        rotatedTemp = 0;
        curPoint = -Input.mousePosition.x / Screen.height;
        // A tap with no sample since the press releases with speed 0, because OnMouseDown cleared
        // tempSpeed.
        speed = tempSpeed;
    }

    void Click(bool b)
    {

    }

    public static int SelectedStage()
    {
        // Rounds the combined angle to the nearest face as a 0-based stage; for example, 310 gives
        // 355 / 90 = 3. rotatedTemp makes it follow a drag in progress.
        return (int)(rotated + rotatedTemp + 45) / 90;
    }

    public static bool Unlocked()
    {
        // Uses the same 0-based index that ChangeMedal compares with UnlockedStage.
        return _Save.saveData.CurrentStages.UnlockedStage >= SelectedStage();
    }

    public static bool InDemoGame()
    {
        // True while the selected stage is below SaveData.demoLevels; for example, demoLevels 3
        // allows stages 0 to 2.
        return SaveData.demoLevels > SelectedStage();
    }
}
