/*
 * Spawns the current level's object at each tagged spawn point, decides from level-specific
 * counters when to report task completion, and shows a short-lived status message. Start reads the
 * level from GameManager. ObjectDropped reads dropCounter and digDoneCounter, which this class
 * never changes, so callers must update them before calling it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

#region Object Classes

[System.Serializable]
public class baseObjects
{
    public GameObject LevelObject;
};

#endregion

public class ObjectManager : MonoBehaviour
{
    public GameObject[] instantiableTransforms;
    public Text text;
    public baseObjects[] Levels;
    [HideInInspector]
    public int CurrentLevel;
    [HideInInspector]
    public int dropCounter;
    [HideInInspector]
    public int digDoneCounter;
    [HideInInspector]
    public int i = 2;
    void Start()
    {
        // GameManager's level is 1-based and Levels is 0-based, so level 3 uses Levels[2].
        CurrentLevel = GameManager.Instance.CurrentLevel - 1;
        instantiableTransforms = GameObject.FindGameObjectsWithTag("InstantiableTransform");
        for (int i = 0; i < instantiableTransforms.Length; i++)
        {
            // Each copy takes the spawn point's position and rotation and is then parented to it,
            // so it follows the point from then on.
            GameObject obj = Instantiate(Levels[CurrentLevel].LevelObject, instantiableTransforms[i].gameObject.transform.position, instantiableTransforms[i].gameObject.transform.rotation);
            obj.transform.parent = instantiableTransforms[i].gameObject.transform;
        }
    }
    public void ObjectDropped()
    {
        // The checks use >=, so once a threshold is met every later call reports completion again.
        // On levels 1 to 3 the dig and drop checks are independent, so one call reports twice when
        // both counters are at 5 or more.
        switch (GameManager.Instance.CurrentLevel)
        {
            case 1:
            case 2:
            case 3:
                if (digDoneCounter >= 5)
                {
                    GameManager.Instance.TaskComplete();
                }
                if (dropCounter >= 5)
                {
                    GameManager.Instance.TaskComplete();
                }
                break;
            case 4:
                if (dropCounter >= 4)
                {
                    GameManager.Instance.TaskComplete();
                }
                break;
            case 5:
                if (dropCounter >= 6)
                {
                    GameManager.Instance.TaskComplete();
                }
                break;
            case 6:
                if (dropCounter >= 6)
                {
                    GameManager.Instance.TaskComplete();
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Task strings other than drop and pick change nothing.
    /// </summary>
    public void DisplayText(string task)
    {
        switch (task)
        {
            case "drop":
                text.text = "Ice Dropped";
                text.gameObject.SetActive(true);
                // Each message hides itself after 3 seconds; a second message stops the first
                // one's timer so that it cannot hide the new message early.
                StopCoroutine("wait");
                StartCoroutine("wait");
                break;
            case "pick":
                text.text = "Ice Picked";
                text.gameObject.SetActive(true);
                StopCoroutine("wait");
                StartCoroutine("wait");
                break;
            default:
                break;
        }
    }
    IEnumerator wait()
    {
        // Hides the message 3 seconds after the most recent DisplayText call.
        yield return new WaitForSeconds(3);
        text.gameObject.SetActive(false);
    }
}
