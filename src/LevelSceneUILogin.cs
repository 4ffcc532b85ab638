/*
 * Gives the play screen's UI a GoHome handler that loads the Home scene through MadLevel.
 */
using UnityEngine;
using MadLevelManager;

//用于玩法页面的界面逻辑
public class LevelSceneUILogin : MonoBehaviour
{
    public LevelSceneUILogin ()
    {
    }

    void Start ()
    {
    }

    void Update ()
    {
    }

    public void GoHome ()
    {
        MadLevel.LoadLevelByName ("Home");
    }
}
