using UnityEngine;

/// <summary>
/// Holds the level played and the tasks left in it; the last task wins the level and a loss fails
/// it, both through the scene's game controller.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public int CurrentLevel;
    public int Objectives;

    void Awake()
    {
        Instance = this;
    }

    public void TaskComplete()
    {
        Objectives--;
        if (Objectives == 0)
        {
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GSF_GameController>().LevelComplete();
        }
    }

    public void GameLoose(int reason)
    {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GSF_GameController>().LevelFailed();
    }
}
