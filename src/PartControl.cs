using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A moving part of a machine: MachineControl turns or slides its transform from the control slider
/// within its limits, and checkRot opens the dig and dump windows.
/// </summary>
public class PartControl : MonoBehaviour
{
    public bool move, rotMove, transMove, transCycle, checkRot;
    public Slider control;
    public int axis;
    public float inverse = 1f;
    public float minAngle, maxAngle, minTrans, maxTrans;
    public Vector3 localEuler;
    public float sliderUpMin, sliderUpMax, sliderDownMin, sliderDownMax;
    public Vector3 triggerAngle;
}
