using UnityEngine;

/// <summary>
/// Keeps the player's coins in PlayerPrefs and the costs of the four trainings, set in the
/// Inspector, one entry per training level.
/// </summary>
public class StoreScriptHandler : MonoBehaviour
{
    public static StoreScriptHandler storeScript;

    [Header ("Training Costs")]
    public int[] lockPickingCosts;
    public int[] evadeCameraCosts;
    public int[] evadeLaserCosts;
    public int[] safeTrainingCosts;

    void Awake ()
    {
        storeScript = this;
    }

    public int getTotalEarnedCoins ()
    {
        return PlayerPrefs.GetInt("TotalEarnedCoins", 0);
    }

    public void setTotalEarnedCoins (int temp)
    {
        PlayerPrefs.SetInt("TotalEarnedCoins", temp);
    }

    /* Grants the starting coins on the first start only */
    public void firstTimeComing (int temp)
    {
        if (PlayerPrefs.GetInt("FirstTimeComing", 0) == 0)
        {
            PlayerPrefs.SetInt("FirstTimeComing", 1);
            setTotalEarnedCoins(getTotalEarnedCoins() + temp);
        }
    }

    public int returnCostOfLockPicking (int temp)
    {
        return lockPickingCosts[temp];
    }

    public int returnCostOfEvadeCamera (int temp)
    {
        return evadeCameraCosts[temp];
    }

    public int returnCostOfEvadeLaser (int temp)
    {
        return evadeLaserCosts[temp];
    }

    public int returnCostOfSafeTrainig (int temp)
    {
        return safeTrainingCosts[temp];
    }

    /* Whether the coins cover this training; the menu takes the coins itself */
    public bool buyCurrentLockPickingTraining (int temp)
    {
        return getTotalEarnedCoins() >= returnCostOfLockPicking(temp);
    }

    public bool buyCurrentEvadeCameraTraining (int temp)
    {
        return getTotalEarnedCoins() >= returnCostOfEvadeCamera(temp);
    }

    public bool buyCurrentEvadeLaserTraining (int temp)
    {
        return getTotalEarnedCoins() >= returnCostOfEvadeLaser(temp);
    }

    public bool buyCurrentSafeTraining (int temp)
    {
        return getTotalEarnedCoins() >= returnCostOfSafeTrainig(temp);
    }
}
