using UnityEngine;
using UnityEngine.UI;

public class ResumePanelController : MonoBehaviour
{
    /// <summary>
    /// References to the pause panel's home and resume button images.
    /// </summary>
    public Image homeButton;
    public Image resumeButton;
    // Use this for initialization

    void Start (){
        
    }

    // Update is called once per frame
    void Update (){
        
    }

    void OnEnable(){
        
    }
}
