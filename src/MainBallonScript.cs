/*
 * Holds the player's pop currency and its per-click and per-second rates, shows them on three
 * labels, and saves them to PlayerPrefs every frame. Clicked adds one click's worth, and a
 * coroutine adds the per-second amount once a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainBallonScript : MonoBehaviour {

    // Texts
    public Text Pops;
    public Text PopsPerSec;
    public Text PopsPerClick;

    // Floats
    public float PopsPerClickCount;
    public float PopsCount;
    public float PopsPerSecCount;


	// Use this for initialization
	void Start () {
        StartCoroutine(TimerPPS());
	}
	
	// Update is called once per frame
	void Update () {
        Pops.text = PopsCount.ToString();
        PopsPerClick.text = "PPC: "+PopsPerClickCount.ToString();
        PopsPerSec.text = "PPS: " + PopsPerSecCount.ToString();

        PlayerPrefs.SetFloat("PopsCount", PopsCount);
        PlayerPrefs.SetFloat("PopsPerClickCount", PopsPerClickCount);
        PlayerPrefs.SetFloat("PopsPerSecCount", PopsPerSecCount);





	}

    public void Clicked()
    {
        // The upgrade scripts raise PopsPerClickCount, so each purchase increases what a click
        // adds here.
        PopsCount += PopsPerClickCount;
    }

    IEnumerator TimerPPS()
    {
        while (true)
        {
            PopsCount += PopsPerSecCount;
            yield return new WaitForSeconds(1);
        }
    }
}
