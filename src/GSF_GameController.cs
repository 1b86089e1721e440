using System.Collections;
using UnityEngine;

/// <summary>
/// The scene's game controller: shows the level-complete screen GameWinDelay seconds after the last
/// task, the level-failed screen on a loss, and loads the bucket when a dig point is taken.
/// </summary>
public class GSF_GameController : MonoBehaviour
{
    public float GameWinDelay;
    public GameObject LevelCompleteScreen, LevelFailedScreen;

    public void LevelComplete()
    {
        StartCoroutine(showLevelComplete());
    }

    IEnumerator showLevelComplete()
    {
        yield return new WaitForSeconds(GameWinDelay);
        LevelCompleteScreen.SetActive(true);
    }

    public void LevelFailed()
    {
        LevelFailedScreen.SetActive(true);
    }

    // The reverse of singletonShare.dumptriggerActivated: the current machine's load shows and the
    // next dump counts.
    public void extracttriggerActivated(GameObject digPoint)
    {
        singletonShare.share1.dumpedSand = true;
        singletonShare.share1.machines[singletonShare.share1.vehicleIncrement].GetComponent<MachineControl>().otherObjects[0].SetActive(true);
    }
}
