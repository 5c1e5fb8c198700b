using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UpgradeButtonSec : MonoBehaviour {

    // UI Text - Shows info
    public Text InfoLabel;

    // Balloon Button to track how much money your Balloon Button has
    public MainBallonScript BalloonButton;
    public BalloonChanger BalloonChanger;

    // Enter Name Here
    public string ItemName;

    public int DestroyNumberPerSec;

    // Updates number of pops per second
    public int UpgradeNumber;
    public float Cost;
    public int Count;
    public float PopsPerSec;

    private float BaseCost;

    // Use this for initialization
    void Start()
    {
        BaseCost = Cost;
        StartCoroutine(Timer());
    }

    void Update()
    {
        InfoLabel.text = ItemName + "\nPPS: " + UpgradeNumber.ToString() + "\nCost: " + Cost.ToString() + "\nCount: " + Count.ToString();
    }

    public void BuyUpgradeSec()
    {
        if (BalloonButton.PopsCount >= Cost)
        {
            BalloonButton.PopsCount -= Cost;
            BalloonButton.PopsPerSecCount += UpgradeNumber;
            Count += 1;
            // The same 10% compound growth as the click upgrade, for example base 100 gives 110,
            // then 121.
            Cost = Mathf.Round(BaseCost * Mathf.Pow(1.1f, Count));
            DestroyNumberPerSec += 1;
            // Adds to the balloon's damage per second, so every upgrade's purchases count.
            BalloonChanger.DestroyNumberPerSec += 1;

            PlayerPrefs.SetFloat((ItemName + "Cost"), Cost);
            PlayerPrefs.SetInt((ItemName + "DestroyNumberPerSec"), DestroyNumberPerSec);
            PlayerPrefs.SetInt((ItemName + "Count"), Count);
            // This running total is saved only on purchase; between purchases it grows in memory
            // only.
            PlayerPrefs.SetFloat((ItemName + "PopsPerSec"), PopsPerSec);
        }
        
    }

    public void PopsPerSecond()
    {
        // Keeps a running total of the global points-per-second rate, added once each second by
        // Timer.
        PopsPerSec += BalloonButton.PopsPerSecCount;
    }

    // Every second this upgrade adds the Balloon Button's pops per second to its own total
    IEnumerator Timer()
    {
        while (true)
        {
            PopsPerSecond();
            yield return new WaitForSeconds(1);
        }
    }
}
