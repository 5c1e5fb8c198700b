/*
 * Tracks the health of the clickable balloon. Clicks and a once-per-second coroutine subtract
 * damage from DestroyNumber. Each frame, Update saves the counters to PlayerPrefs and mirrors
 * health on the slider. When health reaches zero, Update plays the pop effects, raises the next
 * balloon's health by five and cycles the sprite. The fields are public so the upgrade scripts can
 * raise the damage values and a save loader can restore them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BalloonChanger : MonoBehaviour {

    // ints
    public int DestroyNumber = 10;
    /// <summary>
    /// Full health of the current balloon; it becomes the slider's maximum and grows by five per
    /// pop, so 10 becomes 15, then 20.
    /// </summary>
    public int DestroyNumberState;
    public int DestroyNumberMuliplier = 1;
    public int DestroyNumberPerSec;
    public Slider BalloonHealth;

    // particle system
    public ParticleSystem PopParticleSystem;

    // Button
    public Button BallonButton;

    // Sound
    public AudioSource PopSound;

    // Int for balloon image
    public int BallonNumber;
    public int NumberBalloons = 3;
    public Sprite[] NextBallon;


	// Use this for initialization
	void Start () {
        BallonButton.image.sprite = NextBallon[BallonNumber];
        DestroyNumberState = DestroyNumber;
        StartCoroutine(PPSPops());
	}
	
	// Update is called once per frame
	void Update () {

        PlayerPrefs.SetInt("DestroyNumber", DestroyNumber);
        PlayerPrefs.SetInt("DestroyNumberState", DestroyNumberState);
        PlayerPrefs.SetInt("DestroyNumberMuliplier", DestroyNumberMuliplier);
        PlayerPrefs.SetInt("DestroyNumberPerSec", DestroyNumberPerSec);
        PlayerPrefs.SetInt("BallonNumber", BallonNumber);
        PlayerPrefs.SetInt("NumberBalloons",NumberBalloons);

        BalloonHealth.value = DestroyNumber;
        BalloonHealth.maxValue = DestroyNumberState;

        // Change the looks of balloon
        if ( DestroyNumber <= 0)
        {
            foreach (Sprite p in NextBallon)
            {
                BallonButton.image.sprite = NextBallon[BallonNumber];
                PopBalloon();
            }
            

            // NumberBalloons counts down 3, 2, 1, 0 over successive pops; the sprite advances on
            // the pop that finds it at 0 and resets it to 3, so the look changes every fourth pop.
            if (NumberBalloons == 0)
            {
                // BallonNumber wraps from 21 back to 0, so NextBallon needs at least 22 sprites
                // for every index used here to exist.
                if (BallonNumber == 21)
                {
                    BallonNumber = 0;
                }
                else
                {
                    BallonNumber += 1;
                }
                NumberBalloons = 3;
                BallonButton.image.sprite = NextBallon[BallonNumber];
            }
            else
            {
                NumberBalloons -= 1;
            }
            
            DestroyNumberState += 5;
            // Health refills to the new, larger maximum; any damage that pushed DestroyNumber
            // below zero is not carried over.
            DestroyNumber = DestroyNumberState;
            PopSound.Play();
        }
	}

    public void ChangeBalloon()
    {
        DestroyNumber -= DestroyNumberMuliplier;
    }

    public void PopBalloon()
    {
        PopParticleSystem.Play();
    }

    // balloons popping over time
    IEnumerator PPSPops()
    {
        while (true)
        {
            // Per-second damage can push DestroyNumber to zero or below between frames, and Update
            // treats any such value as a pop.
            DestroyNumber -= DestroyNumberPerSec;
            yield return new WaitForSeconds(1);
        }
    }
}
