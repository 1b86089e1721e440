// Stand-ins of the paid assets and the device plugin that the scripts call (a car controller and
// its camera, a HUD-marker asset, local notifications): written from their callers, called members
// only.
using System.Collections.Generic;
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode
    {
        TPS,
        ORBIT
    }

    public Transform playerCar;
    public CameraMode cameraMode;

    public void SetPlayerCar(GameObject car)
    {
        playerCar = car.transform;
    }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
}

public class bl_HudManager : MonoBehaviour
{
    public Transform LocalPlayer;
}

public class bl_Hud : MonoBehaviour
{
    public GameObject marker;

    public void Hide()
    {
        marker.SetActive(false);
    }
}

public static class LocalNotification
{
    public class Reminder
    {
        public int id;
        public long delay, repeat;
        public string title, message;
    }

    public static List<Reminder> scheduled = new List<Reminder>();

    public static void CancelNotification(int id)
    {
        scheduled.RemoveAll(r => r.id == id);
        Debug.Log("notification " + id + " cancelled");
    }

    public static void SendRepeatingNotification(int id, long delay, long repeat, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        scheduled.Add(new Reminder { id = id, delay = delay, repeat = repeat, title = title, message = message });
        Debug.Log("notification " + id + " in " + delay + " s, every " + repeat + " s: " + title + ": " + message);
    }
}
