/*
 * Plays four clips in a timed sequence and steps through a chain of pop-up panels on button
 * clicks. Start launches a coroutine that plays each clip through the shared AudioManager, then
 * waits a fixed time before the next. The click methods do not depend on it: each hides one panel
 * and shows the next, so popUp1 to popUp6 appear one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class ManagerPopUp : MonoBehaviour
{
    
    public AudioClip audioClip1;

    public AudioClip audioClip2;

    public AudioClip audioClip3;

    public AudioClip audioClip4;

    public GameObject bar1;

    public GameObject bar2;

    public GameObject popUp1;

    public GameObject popUp2;

    public GameObject popUp3;

    public GameObject popUp4;

    public GameObject popUp5;

    public GameObject popUp6;

    private IEnumerator coroutine;
    // Use this for initialization
    void Start()
    {
        coroutine = DelayTime();
        StartCoroutine(coroutine);
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator DelayTime()
    {
        AudioManager.audioManager.PlaySingle(audioClip1, false);

        // Each wait sets the gap before the next clip starts; for example, clip two begins 16.3
        // seconds after clip one.
        yield return new WaitForSeconds(16.3f);

        AudioManager.audioManager.PlaySingle(audioClip2, false);

        yield return new WaitForSeconds(9.6f);

        AudioManager.audioManager.PlaySingle(audioClip3, false);

        yield return new WaitForSeconds(12.7f);

        AudioManager.audioManager.PlaySingle(audioClip4, false);

        // This last wait only delays the end of the coroutine, since nothing runs after it.
        yield return new WaitForSeconds(12.8f);
    }

    public void Skip1()
    {
        bar1.SetActive(false);
        bar2.SetActive(true);
    }

    public void ClickSkipPopUp1()
    {
        popUp1.SetActive(false);
        popUp2.SetActive(true);
    }

    public void ClickSkipPopUp2()
    {
        popUp2.SetActive(false);
        popUp3.SetActive(true);
    }

    public void ClickSkipPopUp3()
    {
        popUp3.SetActive(false);
        popUp4.SetActive(true);
    }

    public void ClickSkipPopUp4()
    {
        popUp4.SetActive(false);
        popUp5.SetActive(true);
    }

    public void ClickSkipPopUp5()
    {
        popUp5.SetActive(false);
        popUp6.SetActive(true);
    }
}
