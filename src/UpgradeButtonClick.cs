/*
 * Sells a per-click upgrade for pops. When the player can afford it, buying raises the main
 * script's per-click rate, adds one to the shared balloon's click damage, raises the price and
 * saves the new state. Update keeps the label current.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButtonClick : MonoBehaviour {

    // UI Text - Shows Info
    public Text InfoLabel;

    public MainBallonScript BalloonButton;
    public BalloonChanger BalloonChanger;

    public string ItemName;

    // Ints and Floats
    public int DestroyNumberMultiplier = 1;
    public int UpgradeNumber;
    public float Cost;
    public int Count;

    private float BaseCost;

    void Start()
    {
        BaseCost = Cost;
    }

    void Update()
    {
        InfoLabel.text = ItemName + "\nPPC: " + UpgradeNumber.ToString() + "\nCost: " + Cost.ToString() + "\nCount: " + Count.ToString();
    }

    public void BuyUpgradeClick()
    {
        if(BalloonButton.PopsCount >= Cost)
        {
            BalloonButton.PopsCount -= Cost;
            BalloonButton.PopsPerClickCount += UpgradeNumber;
            Count += 1;
            // The price grows ten percent per purchase from the starting cost and is rounded: with
            // BaseCost 10, the first buy sets Cost to round(11) = 11 and the third to round(13.31)
            // = 13.
            Cost = Mathf.Round(BaseCost * Mathf.Pow(1.1f, Count));
            DestroyNumberMultiplier += 1;
            // Adds to the damage on the shared balloon, so every upgrade's purchases count.
            BalloonChanger.DestroyNumberMuliplier += 1;

            PlayerPrefs.SetFloat(ItemName + "ClickCost", Cost);
            PlayerPrefs.SetInt(ItemName + "DestroyNumberMultiplier", DestroyNumberMultiplier);
            PlayerPrefs.SetInt(ItemName + "ClickCount", Count);


        }
    }
}
