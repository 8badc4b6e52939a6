using UnityEngine;
using UnityEngine.UI;

public class SettingsViewToggle: MonoBehaviour
{
    Animator anim; //main camera animation.

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    //On settings button click, trigger the camera move
    public void CameraMove() {
        anim.SetTrigger("Button");
    }
    /// <summary>
    /// Same trigger as CameraMove; it stays set until an animator transition consumes it.
    /// </summary>
    public void CameraMoveCondition(){
        anim.SetTrigger("Button");
    }
}
