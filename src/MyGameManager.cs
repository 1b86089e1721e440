/*
 * Switches the player between the robot and the excavator through a transitional AnimObject.
 * SwitchControls hides every canvas and shows the one for the target. It turns off the vehicle
 * being left and points the matching camera and HUD at AnimObject, placed where that vehicle
 * stood. A coroutine then waits 1.5 seconds, hides AnimObject and brings up the target vehicle at
 * AnimObject's position.
 */
using UnityEngine;
using System.Collections;
using System;

public class MyGameManager : MonoBehaviour
{
    [System.Serializable]
    public class CanvasData
    {
        public CanvasGroup canvas;
    }
    public GameObject robotCamera;
    public GameObject RccCamera;
    public GameObject AnimObject;
    public GameObject RobotObject;
    public GameObject ExcavatorObject;
    /// <summary>
    /// Indexed by mode: entry 0 is shown for the robot and entry 1 for the excavator, so at least
    /// two entries are needed.
    /// </summary>
    public CanvasData[] Canvas;

    void CanvasOn(CanvasGroup canvas)
    {
        canvas.interactable = true;
        canvas.alpha = 1;
        canvas.blocksRaycasts = true;
    }
    /// <summary>
    /// Zero alpha alone would leave the canvas catching clicks, so interactable and blocksRaycasts
    /// are cleared as well and a hidden canvas takes no input.
    /// </summary>
    void CanvasOff(CanvasGroup canvas)
    {
        canvas.interactable = false;
        canvas.alpha = 0;
        canvas.blocksRaycasts = false;
    }
    public void SwitchControls(string name)
    {
        switch (name)
        {
            case "toRobot":
                foreach (var item in Canvas)
                {
                    CanvasOff(item.canvas);
                }
                CanvasOn(Canvas[0].canvas);
                ExcavatorObject.SetActive(false);
                robotCamera.SetActive(true);
                robotCamera.GetComponent<FollowCamera>().target = AnimObject.gameObject.transform;
                RccCamera.SetActive(false);
                AnimObject.SetActive(true);
                // The vehicle just deactivated still reports its last position, which becomes
                // AnimObject's starting point.
                AnimObject.gameObject.transform.position = ExcavatorObject.gameObject.transform.position;
                // A coroutine started by name needs this string to match the method name exactly,
                // so renaming waitToRobot means changing it here too.
                StartCoroutine("waitToRobot");
                FindObjectOfType<bl_HudManager>().LocalPlayer = robotCamera.transform;
                break;
            case "toExcavator":
                foreach (var item in Canvas)
                {
                    CanvasOff(item.canvas);
                }
                CanvasOn(Canvas[1].canvas);
                RobotObject.SetActive(false);
                RccCamera.SetActive(true);
                FindObjectOfType<RCC_Camera>().playerCar = AnimObject.gameObject.transform;
                robotCamera.SetActive(false);
                AnimObject.SetActive(true);
                AnimObject.gameObject.transform.position = RobotObject.gameObject.transform.position;
                StartCoroutine("waitToExcavator");
                FindObjectOfType<bl_HudManager>().LocalPlayer = RccCamera.transform;
                break;
            default:
                break;
        }
    }
    IEnumerator waitToRobot()
    {
        yield return new WaitForSeconds(1.5f);
        AnimObject.SetActive(false);
        RobotObject.SetActive(true);
        // The robot appears wherever AnimObject is after the 1.5 seconds, and only then does the
        // camera retarget from AnimObject to the robot.
        RobotObject.gameObject.transform.position = AnimObject.gameObject.transform.position;
        robotCamera.GetComponent<FollowCamera>().target = RobotObject.gameObject.transform;
    }
    IEnumerator waitToExcavator()
    {
        yield return new WaitForSeconds(1.5f);
        AnimObject.SetActive(false);
        ExcavatorObject.SetActive(true);
        ExcavatorObject.gameObject.transform.position = AnimObject.gameObject.transform.position;
        FindObjectOfType<RCC_Camera>().playerCar = ExcavatorObject.transform;

    }
    void switchCamera(GameObject fromCamera, GameObject toCamera)
    {
        // The target camera is switched on before the source camera is switched off.
        toCamera.SetActive(true);
        fromCamera.SetActive(false);
    }
}
