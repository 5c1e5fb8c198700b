/*
 * Shows a Unity ad every ten minutes, starting ten minutes after Start runs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        InvokeRepeating("Tick", 10 * 60, 10 * 60);
    }

    public void Tick(){
        Advertisement.Show();
    }
}
