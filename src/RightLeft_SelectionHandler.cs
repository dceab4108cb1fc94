using UnityEngine;

/// <summary>
/// Steps the menu's contract index by one per arrow press. It doesn't clamp the index itself; it
/// relies on showCurrentContract hiding the arrows at 0 and 9.
/// </summary>
public class RightLeft_SelectionHandler : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        // Each time this starts, browsing begins at the first contract, which has no left
        // neighbour.
        MainMenuScriptHandler.mmsh.currentSelectedLevel = 0;
        MainMenuScriptHandler.mmsh.leftButton.SetActive(false);
    }
    
    /* When the arrow is clicked */
    public void rightLeftSelectionHandler (bool temp)
    {
        /* Right Button */
        if (temp)
        {
            MainMenuScriptHandler.mmsh.currentSelectedLevel += 1;
        }

        /* Left Button */
        else
        {
            MainMenuScriptHandler.mmsh.currentSelectedLevel -= 1;
        }

        /* Send Value to show contract again as per the new Value */
        MainMenuScriptHandler.mmsh.showCurrentContract(MainMenuScriptHandler.mmsh.currentSelectedLevel);
    }
}
