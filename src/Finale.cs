/*
 * Drives the ending credits scene. Start fits the camera to the screen width, places the Skip
 * button and saves that the boss was killed. Public methods fade named credit objects in and out,
 * trigger the thank-you animation and start fireworks. Any button release loads MenuLoadScene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Finale : ButtonBar
{
    private const float fadeInTime = 2;
    private const float fadeOutTime = 1;
    // Use this for initialization
    void Start()
    {
        const float centerToTop = 18.099415f;
        // Keeps the half-width at centerToTop on any aspect: at 1920x1080 the size is about 10.18,
        // and size times aspect gives back 18.099.
        float orthographicSize = centerToTop * ((float)Screen.height / Screen.width);
        GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize = orthographicSize;
        // Skip sits 0.4 units inside that edge. Its y is -(size+1) but never below -11, so at
        // 1920x1080 it is -11.
        GameObject.Find("Skip").transform.localPosition = new Vector3(
            centerToTop - 0.40f,
            Mathf.Max(-11, -(orthographicSize + 1)),
            1);
        // Only the dragon's death in the last Challenge (Dialog.IsFinale) or a save that has it
        // comes here; from now on the credits open this scene.
        _Save.saveData.CurrentGameHistory.bossKilled = true;
        _Save.Save();
    }

    public void ShowBELNODOR()
    {
        StartCoroutine(ShowForTime(GameObject.Find("BELNODOR"), fadeInTime, fadeInTime, fadeOutTime));
    }

    public void ShowBPE()
    {
        StartCoroutine(ShowForTime(GameObject.Find("BPE"), fadeInTime, fadeInTime, fadeOutTime));
    }

    public void ShowMCS()
    {
        StartCoroutine(ShowForTime(GameObject.Find("MCS"), fadeInTime, fadeInTime, fadeOutTime));
    }

    public void ShowSTT()
    {
        StartCoroutine(ShowForTime(GameObject.Find("STT"), fadeInTime, 5, fadeOutTime));
    }

    IEnumerator ShowForTime(GameObject go, float fadeInTime, float time, float fadeOutTime)
    {
        // Fades in over fadeInTime, holds full alpha for time seconds, then fades out. ShowSTT's
        // values of 2, 5 and 1 give 8 seconds in all, with alpha 0.5 at 7.5 s.
        DateTime startTime = DateTime.Now;
        DateTime nowTime = startTime;
        while ((nowTime - startTime).TotalSeconds < fadeInTime)
        {
            nowTime = DateTime.Now;
            // Min caps the last step at exactly 1, so the fade-in ends fully opaque.
            var rate = Mathf.Min(1, (float)(nowTime - startTime).TotalSeconds / fadeInTime);
            setAlphaWithChildren(go, rate);
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(time);
        while ((nowTime - startTime).TotalSeconds < fadeInTime + time + fadeOutTime)
        {
            nowTime = DateTime.Now;
            // Time is counted from the planned end of the hold. The last step reaches rate 1,
            // which leaves alpha 0 and the renderer disabled.
            var rate = Mathf.Min(1, (float)(nowTime - startTime.AddSeconds(fadeInTime).AddSeconds(time)).TotalSeconds / fadeOutTime);
            setAlphaWithChildren(go, 1-rate);
            yield return new WaitForEndOfFrame();
        }
    }

    private void setAlphaWithChildren(GameObject go, float rate)
    {
        // Hides the renderer entirely at alpha 0 and gives every descendant the same alpha.
        go.GetComponent<Renderer>().enabled = (rate != 0);
        setAlpha(go, rate);
        foreach (Transform child in go.transform)
        {
            setAlphaWithChildren(child.gameObject, rate);
        }
    }

    private void End()
    {
        BELNODORObject.LoadScene("MenuLoadScene");
    }

    private void setAlpha(GameObject go, float rate)
    {
        try
        {
            // Overwrites the tint with white and keeps only the new alpha; an object lacking one
            // of these components skips it through the catch.
            go.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, rate);
        }
        catch (Exception) { }
        try
        {
            go.GetComponent<TextMesh>().color = new Color(1f, 1f, 1f, rate);
        }
        catch (Exception) { }
    }

    #region api
    public void WriteThanks()
    {
        GameObject.Find("ThankYou").GetComponent<Animator>().SetTrigger("start");
    }
    #endregion

    public override void ButtonUp(string buttonName, GameObject go)
    {
        End();
    }

    public void StartFireWork()
    {
        foreach (var p in pSystems)
        {
            p.Play();
        }
    }
    public List<ParticleSystem> pSystems;
}
