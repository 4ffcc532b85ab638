using UnityEngine;
using MadLevelManager;

public class LoadController : MonoBehaviour
{
    // Use this for initialization
    public LoadController ()
    {
    }

    void Start ()
    {
        // Only logs the arguments passed to this scene. LoadLevelScene loads the first configured
        // level.
        var arg = MadLevel.arguments;
        Debug.Log ("mad-level-loaded-arguments:" + arg);
    }

    // Update is called once per frame
    void Update ()
    {
    }

    public void LoadLevelScene ()
    {
        MadLevel.LoadFirst ();
    }
}
