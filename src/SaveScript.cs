/*
 * Restores saved progress on Start by reading PlayerPrefs into the main balloon script, three
 * click upgrades, three per-second upgrades and the balloon changer. Each read passes the field's
 * current value as the default, so where no key is saved the inspector value stays. The keys must
 * match the ones the other scripts write: the main script and the balloon changer save every
 * frame, while the upgrades save only when bought.
 */
using UnityEngine;

public class SaveScript : MonoBehaviour {
    // Button Sec
    public UpgradeButtonSec UpgradeButtonSec1;
    public UpgradeButtonSec UpgradeButtonSec2;
    public UpgradeButtonSec UpgradeButtonSec3;

    // Button Click
    public UpgradeButtonClick UpgradeButtonClick1;
    public UpgradeButtonClick UpgradeButtonClick2;
    public UpgradeButtonClick UpgradeButtonClick3;

    // Balloon Changer
    public BalloonChanger BalloonChanger;

    // Main Balloon Script
    public MainBallonScript MainBallonScript;

	// Use this for initialization
	void Start () {

        // Main Script
        MainBallonScript.PopsCount = PlayerPrefs.GetFloat("PopsCount", MainBallonScript.PopsCount);
        MainBallonScript.PopsPerClickCount = PlayerPrefs.GetFloat("PopsPerClickCount", MainBallonScript.PopsPerClickCount);
        MainBallonScript.PopsPerSecCount = PlayerPrefs.GetFloat("PopsPerSecCount", MainBallonScript.PopsPerSecCount);








        // Upgrade Click 1
        UpgradeButtonClick1.DestroyNumberMultiplier = PlayerPrefs.GetInt((UpgradeButtonClick1.ItemName + "DestroyNumberMultiplier"), UpgradeButtonClick1.DestroyNumberMultiplier);
        // Click upgrades use "ClickCount" and "ClickCost" suffixes while per-second upgrades use
        // "Count" and "Cost", so a click upgrade and a per-second upgrade can share an ItemName
        // without their keys colliding; two upgrades of the same kind with the same ItemName would
        // read the same keys.
        UpgradeButtonClick1.Count = PlayerPrefs.GetInt((UpgradeButtonClick1.ItemName + "ClickCount"), UpgradeButtonClick1.Count);
        // UpgradeButtonClick.Start copies Cost into BaseCost, so whether the loaded Cost or the
        // inspector Cost becomes the base for later price rises depends on whether this Start runs
        // first.
        UpgradeButtonClick1.Cost = PlayerPrefs.GetFloat(UpgradeButtonClick1.ItemName + "ClickCost", UpgradeButtonClick1.Cost);

        // Upgrade Sec 1
        UpgradeButtonSec1.Cost = PlayerPrefs.GetFloat(UpgradeButtonSec1.ItemName + "Cost", UpgradeButtonSec1.Cost);
        // BuyUpgradeSec writes PopsPerSec only at purchase time, so the value loaded here is its
        // total as of the last purchase.
        UpgradeButtonSec1.PopsPerSec = PlayerPrefs.GetFloat(UpgradeButtonSec1.ItemName + "PopsPerSec", UpgradeButtonSec1.PopsPerSec);
        UpgradeButtonSec1.DestroyNumberPerSec = PlayerPrefs.GetInt((UpgradeButtonSec1.ItemName + "DestroyNumberPerSec"), UpgradeButtonSec1.DestroyNumberPerSec);
        UpgradeButtonSec1.Count = PlayerPrefs.GetInt((UpgradeButtonSec1.ItemName + "Count"), UpgradeButtonSec1.Count);




        // Upgrade Click 2
        UpgradeButtonClick2.DestroyNumberMultiplier = PlayerPrefs.GetInt((UpgradeButtonClick2.ItemName + "DestroyNumberMultiplier"), UpgradeButtonClick2.DestroyNumberMultiplier);
        // UpgradeNumber is not read for any upgrade, so each keeps its inspector value; the
        // per-click rate it fed is restored through PopsPerClickCount above.
        UpgradeButtonClick2.Count = PlayerPrefs.GetInt((UpgradeButtonClick2.ItemName + "ClickCount"), UpgradeButtonClick2.Count);
        UpgradeButtonClick2.Cost = PlayerPrefs.GetFloat(UpgradeButtonClick2.ItemName + "ClickCost", UpgradeButtonClick2.Cost);

        // Upgrade Sec 2
        UpgradeButtonSec2.Cost = PlayerPrefs.GetFloat(UpgradeButtonSec2.ItemName + "Cost", UpgradeButtonSec2.Cost);
        UpgradeButtonSec2.PopsPerSec = PlayerPrefs.GetFloat(UpgradeButtonSec2.ItemName + "PopsPerSec", UpgradeButtonSec2.PopsPerSec);
        UpgradeButtonSec2.DestroyNumberPerSec = PlayerPrefs.GetInt((UpgradeButtonSec2.ItemName + "DestroyNumberPerSec"), UpgradeButtonSec2.DestroyNumberPerSec);
        UpgradeButtonSec2.Count = PlayerPrefs.GetInt((UpgradeButtonSec2.ItemName + "Count"), UpgradeButtonSec2.Count);



        // Upgrade Click 3
        UpgradeButtonClick3.DestroyNumberMultiplier = PlayerPrefs.GetInt((UpgradeButtonClick3.ItemName + "DestroyNumberMultiplier"), UpgradeButtonClick3.DestroyNumberMultiplier);
        UpgradeButtonClick3.Count = PlayerPrefs.GetInt((UpgradeButtonClick3.ItemName + "ClickCount"), UpgradeButtonClick3.Count);
        UpgradeButtonClick3.Cost = PlayerPrefs.GetFloat(UpgradeButtonClick3.ItemName + "ClickCost", UpgradeButtonClick3.Cost);

        // Upgrade Sec 3
        UpgradeButtonSec3.Cost = PlayerPrefs.GetFloat(UpgradeButtonSec3.ItemName + "Cost", UpgradeButtonSec3.Cost);
        UpgradeButtonSec3.PopsPerSec = PlayerPrefs.GetFloat(UpgradeButtonSec3.ItemName + "PopsPerSec", UpgradeButtonSec3.PopsPerSec);
        UpgradeButtonSec3.DestroyNumberPerSec = PlayerPrefs.GetInt((UpgradeButtonSec3.ItemName + "DestroyNumberPerSec"), UpgradeButtonSec3.DestroyNumberPerSec);
        UpgradeButtonSec3.Count = PlayerPrefs.GetInt((UpgradeButtonSec3.ItemName + "Count"), UpgradeButtonSec3.Count);


        // Balloon Changer
        BalloonChanger.DestroyNumber = PlayerPrefs.GetInt("DestroyNumber", BalloonChanger.DestroyNumber);
        // BalloonChanger.Start sets DestroyNumberState from DestroyNumber, so the saved maximum
        // loaded here survives only if this Start runs after that one.
        BalloonChanger.DestroyNumberState = PlayerPrefs.GetInt("DestroyNumberState", BalloonChanger.DestroyNumberState);
        BalloonChanger.DestroyNumberMuliplier = PlayerPrefs.GetInt("DestroyNumberMuliplier", BalloonChanger.DestroyNumberMuliplier);
        BalloonChanger.DestroyNumberPerSec = PlayerPrefs.GetInt("DestroyNumberPerSec", BalloonChanger.DestroyNumberPerSec);
        // BalloonChanger uses BallonNumber as an index into NextBallon, so a saved value must lie
        // within that array.
        BalloonChanger.BallonNumber = PlayerPrefs.GetInt("BallonNumber", BalloonChanger.BallonNumber);
        BalloonChanger.NumberBalloons = PlayerPrefs.GetInt("NumberBalloons", BalloonChanger.NumberBalloons);



	}
}
