// The start: plays Unity's part for the game's scripts. It builds the play scene (GameScene), sets
// the level from its argument, runs it, and takes the player's input as typed commands, one a line.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument is the level, read with int.Parse in the current culture; with no
        // argument the level is 1.
        GameScene.Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        // One frame runs first, so every active script has run Start before the first status line.
        Host.Run(Host.FrameTime);
        Status();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line is skipped and prints no status line.
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                Play(words);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            catch (Exception)
            {
                Console.WriteLine("unknown command or name: " + line);
            }
            Status();
        }
    }

    static void Play(string[] w)
    {
        switch (w[0])
        {
            case "click":
                Click(w[1], w.Length > 2 ? w[2] : null);
                break;
            case "slider":
                // The command is slider MACHINE PART VALUE, and the value is parsed in invariant
                // culture, so it is written 0.5, not 0,5.
                GameScene.Find(w[1]).GetComponent<MachineControl>().parts[int.Parse(w[2])].control.value = float.Parse(w[3], CultureInfo.InvariantCulture);
                break;
            case "hold":
                GameScene.Find(w[1]).GetComponent<UIScript>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
                break;
            case "release":
                GameScene.Find(w[1]).GetComponent<UIScript>().OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
                break;
            case "touch":
                // The pair keeps getting OnTriggerStay every frame until a leave names the same
                // two objects, in either order.
                Host.Touch(GameScene.Find(w[1]).GetComponent<Collider>(), GameScene.Find(w[2]).GetComponent<Collider>());
                break;
            case "leave":
                Host.Leave(GameScene.Find(w[1]).GetComponent<Collider>(), GameScene.Find(w[2]).GetComponent<Collider>());
                break;
            case "wait":
                // wait SECONDS runs round(SECONDS / 0.1) frames, and at least one, so wait 1 runs
                // 10 frames and wait 0 runs 1.
                Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                GameObject go = GameScene.Find(w[1]);
                Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + ", angles " + go.transform.localEulerAngles + ", rotation " + go.transform.rotation);
                break;
            default:
                throw new ArgumentException(w[0]);
        }
    }

    // A UI button: the public method of that name on the scene's active scripts, with its argument.
    static void Click(string method, string arg)
    {
        // Objects and components are tried in creation order and the first match is invoked, so a
        // name found on two scripts reaches only the earlier one.
        foreach (GameObject go in Host.objects.ToArray())
        {
            foreach (Component c in go.components.ToArray())
            {
                // DeclaredOnly leaves out inherited methods, and the parameter count must match: a
                // bare click reaches only methods with no parameters, and a click with an argument
                // only methods with one.
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (c is MonoBehaviour && go.activeInHierarchy && m != null && m.GetParameters().Length == (arg == null ? 0 : 1))
                {
                    object[] args = null;
                    if (arg != null)
                    {
                        Type type = m.GetParameters()[0].ParameterType;
                        // A GameObject parameter receives the object with that name; any other
                        // type goes through Convert.ChangeType, so the word 2 becomes an int.
                        args = new object[] { type == typeof(GameObject) ? GameScene.Find(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
                    }
                    m.Invoke(c, args);
                    return;
                }
            }
        }
        throw new ArgumentException(method);
    }

    static void Status()
    {
        singletonShare share = singletonShare.share1;
        GSF_GameController controller = GameScene.Find("gameController").GetComponent<GSF_GameController>();
        string dialog = share.dialog.activeSelf ? " | dialog: " + share.dialog.GetComponentInChildren<Text>().text : "";
        Text text = GameScene.Find("objectText").GetComponent<Text>();
        dialog += text.gameObject.activeSelf ? " | " + text.text : "";
        // When both screens are active, level complete is the one reported.
        string screen = controller.LevelCompleteScreen.activeSelf ? "level complete" : controller.LevelFailedScreen.activeSelf ? "level failed" : "playing";
        Console.WriteLine("level " + GameManager.Instance.CurrentLevel + " | machine " + share.currentMachine.name + " | tasks left " + GameManager.Instance.Objectives + dialog
            + " | camera " + share.rccCam.GetComponent<RCC_Camera>().cameraMode + " | " + screen);
    }
}
