using UnityEngine;

/// <summary>
/// The gameplay HUD: gold and kill texts, the controls, and the end-of-level popups.
/// </summary>
public class UiGameplayController : MonoBehaviour
{
    public tk2dTextMesh txtGold;
    public tk2dTextMesh textCountEnemy;

    public GameObject ammoPanelController;
    public GameObject touchpad;
    public GameObject touchpadR;
    public GameObject joystick;
    public GameObject pauseButton;

    public WinPopupController winPopup;
    public LosePopupController losePopup;
    public RevivePopUpController revivePopup;
    public BuyRevivePopUpController buyRevivePopup;
}
