using UnityEngine;
using MadLevelManager;

public class LevelManager : MonoBehaviour
{
    public MadSprite homeSprite;

    // Use this for initialization
    void Start ()
    {
        //We will be working with mouse down, so we have to override it
        MadSprite.Action action = delegate(MadSprite sprite) {
            LoadHomeScreen ();
        };
        // The same handler is set for tap and added to mouse-down, and it loads the scene named
        // Home.
        homeSprite.onTap = action;
        homeSprite.onMouseDown += action;
    }

    // Update is called once per frame
    void Update ()
    {
    }

    void LoadHomeScreen ()
    {
        MadLevel.LoadLevelByName ("Home");
    }
}
