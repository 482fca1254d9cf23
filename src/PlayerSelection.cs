using UnityEngine;

/// <summary>
/// Buttons of the player-selection panel. MainManger.Awake reads playerIndex to pick the player's
/// material.
/// </summary>
public class PlayerSelection : MonoBehaviour
{
    public static int playerIndex;

    public void SelectPlayer(int index)
    {
        playerIndex = index;
        MainMenuHandler.instance.PlayerSelection.SetActive(false);
        MainMenuHandler.instance.ModeSelection.SetActive(true);
    }
}
