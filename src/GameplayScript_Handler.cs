using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Ends a level: shows the complete or failed dialog, stores the progress the main menu reads and
/// goes back to the menu. Scene 1 plays contracts and scene 2 trainings.
/// </summary>
public class GameplayScript_Handler : MonoBehaviour
{
    public static GameplayScript_Handler gsh;

    public Text levelFailReason;
    public GameObject levelCompleteDialog, levelFailDialog;
    public float backToMenuDelay;
    private bool levelEnded;

    void Awake ()
    {
        gsh = this;
    }

    public void levelFail_CompleteStatusEvent (bool temp)
    {
        // Only the first end counts, so reaching the exit after failing completes nothing.
        if (levelEnded)
        {
            return;
        }
        levelEnded = true;

        if (temp)
        {
            levelCompleteDialog.SetActive(true);

            if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                PlayerPrefs.SetInt("requiresTraining", 1);
            }
            else if (PlayerPrefs.GetInt("SelectedLevel") + 1 > PlayerPrefs.GetInt("TotalLevelsUnlocked"))
            {
                PlayerPrefs.SetInt("TotalLevelsUnlocked", PlayerPrefs.GetInt("SelectedLevel") + 1);
            }
        }
        else
        {
            levelFailDialog.SetActive(true);
        }

        StartCoroutine(backToMainMenu());
    }

    IEnumerator backToMainMenu ()
    {
        yield return new WaitForSeconds(backToMenuDelay);
        PlayerPrefs.SetInt("ComingFromGP", 1);
        SceneManager.LoadScene(0);
    }
}
