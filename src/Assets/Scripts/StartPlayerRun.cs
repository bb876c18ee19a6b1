/*
 * Sets up the character, then starts the player's run when pressed.
 */
using UnityEngine;

public class StartPlayerRun : MonoBehaviour {

    public void ButtonPressed()
    {
        PlayerSetupManager._.SetupCharacter();
        PlayerController._.StartRun();
    }
}
