/*
 * Steps the parts of a controllable machine once per frame from each part's control value and
 * publishes dig and dump readiness to the shared singletonShare.share1 state. In Update, a part
 * with move set steps forward by its localEuler vector when control.value is above 0.5 and back
 * when it is below. It either rotates (rotMove, bounded by minAngle and maxAngle on the chosen
 * axis) or translates (transMove, bounded by minTrans and maxTrans). Rotating parts with checkRot
 * set activateDigTrigger or activateDumpTrigger from angle windows, and TaskPointCheck and
 * dumpMaterial act on those flags. transCycle parts bob on a sine wave, and any other part clears
 * both flags.
 */
using UnityEngine;

public class MachineControl : MonoBehaviour
{
	/// <summary>
	/// Walked in array order every frame, so when several parts write the shared dig or dump flag
	/// in one frame, the last write in the array wins.
	/// </summary>
	public PartControl[] parts;

	public bool isControllable;
    /// <summary>
    /// Scratch value reused across parts and frames; if a part's axis is not 0, 1 or 2, it keeps
    /// whatever the previous part or frame left in it.
    /// </summary>
    public float angle;
    /// <summary>
    /// Same reuse rule as angle, applied to translating parts.
    /// </summary>
    public float position;

    public ParticleSystem[] mechParts;

    bool maxDone;

    public GameObject[] otherObjects;

    

    void Start ()
    {
        if(otherObjects.Length>0)
        {
            for (int i = 0; i < otherObjects.Length; i++)
            {
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (isControllable)
	    {
	        for (int i = 0; i < parts.Length; i++)
	        {
	            if (parts[i].move)
	            {
                    // A control value of exactly 0.5 is the rest position: that frame the part
                    // neither moves nor touches the shared flags or triggerAngle.
                    if (parts[i].control.value != .5f)
	                {
	                    if (parts[i].rotMove)
	                    {
	                        if (parts[i].control.value > .5)
	                        {
                                
	                            if (parts[i].axis == 0)
	                            {
	                                angle = parts[i].transform.localEulerAngles.x;
	                            }
	                            else if (parts[i].axis == 1)
	                            {
	                                angle = parts[i].transform.localEulerAngles.y;
	                            }
	                            else if (parts[i].axis == 2)
	                            {
	                                angle = parts[i].transform.localEulerAngles.z;
	                            }
	                            // Unity reports local Euler angles in 0 to 360, so values above
	                            // 180 are made negative to give signed limits: 350 becomes -10,
	                            // while 170 stays 170.
	                            angle = angle > 180 ? angle - 360 : angle;
	                            // inverse flips the sign of the test for a part turning the other
	                            // way: with inverse -1 and angle -10, the product 10 is compared
	                            // with maxAngle. The step is added only while below the limit, so
	                            // the part can end up to one step past it.
	                            if (angle * parts[i].inverse < parts[i].maxAngle)
	                            {
	                                parts[i].transform.localEulerAngles += parts[i].localEuler;
	                            } 
	                            // The dig window tests the raw x Euler angle (0 to 360), not the
	                            // signed angle and not the part's axis, against
	                            // sliderUpMin..sliderUpMax inclusive; outside that range the flag
	                            // is cleared.
	                            if(parts[i].checkRot)
	                            {
	                                if (parts[i].transform.localEulerAngles.x >= parts[i].sliderUpMin)
	                                {
	                                    if (parts[i].transform.localEulerAngles.x <= parts[i].sliderUpMax)
	                                    {
	                                        singletonShare.share1.activateDigTrigger = true;
	                                    }
	                                    else
	                                    {
	                                        singletonShare.share1.activateDigTrigger = false;
	                                    }
	                                }
	                                else
	                                {
	                                    singletonShare.share1.activateDigTrigger = false;
	                                }
	                            } 

                                
	                        }
	                        else if (parts[i].control.value < .5)
	                        {
	                            if (parts[i].axis == 0)
	                            {
	                                angle = parts[i].transform.localEulerAngles.x;
	                            }
	                            else if (parts[i].axis == 1)
	                            {
	                                angle = parts[i].transform.localEulerAngles.y;
	                            }
	                            else if (parts[i].axis == 2)
	                            {
	                                angle = parts[i].transform.localEulerAngles.z;
	                            }
	                            angle = angle > 180 ? angle - 360 : angle;
	                            // Mirror of the upward case: the step is subtracted while the
	                            // signed angle times inverse is above minAngle.
	                            if (angle * parts[i].inverse > parts[i].minAngle)
	                            {
	                                parts[i].transform.localEulerAngles -= parts[i].localEuler;
	                            }
	                            if (parts[i].checkRot)
	                            {
	                                // The dump window uses the same raw x angle against
	                                // sliderDownMin..sliderDownMax, and the result goes into
	                                // activateDumpTrigger.
	                                if (parts[i].transform.localEulerAngles.x >= parts[i].sliderDownMin)
	                                {
	                                    if (parts[i].transform.localEulerAngles.x <= parts[i].sliderDownMax)
	                                    {
	                                        singletonShare.share1.activateDumpTrigger = true;
	                                    }
	                                    else
	                                    {
	                                        singletonShare.share1.activateDumpTrigger = false;
	                                    }
	                                }
	                                else
	                                {
	                                    singletonShare.share1.activateDumpTrigger = false;
	                                }
	                            }
                                
	                        }
	                        // Records the angles after this frame's step; this is written only for
	                        // rotating parts on frames when the control is off centre.
	                        parts[i].triggerAngle = parts[i].transform.localEulerAngles;
	                    }
	                    else if (parts[i].transMove)
	                    {
	                        if (parts[i].control.value > .5)
	                        {
	                            if (parts[i].axis == 0)
	                            {
	                                position = parts[i].transform.localPosition.x;
	                            }
	                            else if (parts[i].axis == 1)
	                            {
	                                position = parts[i].transform.localPosition.y;
	                            }
	                            else if (parts[i].axis == 2)
	                            {
	                                position = parts[i].transform.localPosition.z;
	                            }
	                            // Translation limits compare the raw local coordinate with no
	                            // wrapping, and the same localEuler vector serves as the per-frame
	                            // offset.
	                            if (position < parts[i].maxTrans)
	                            {
	                                parts[i].transform.localPosition += parts[i].localEuler;
	                            } 
	                            if (parts[i].checkRot)
	                            {
	                                if (parts[i].transform.localPosition.x >= parts[i].sliderUpMin)
	                                {
	                                    if (parts[i].transform.localPosition.x <= parts[i].sliderUpMax)
	                                    {
                                            
	                                    }
	                                }
	                            } 
	                        }
	                        else if (parts[i].control.value < .5)
	                        {
	                            if (parts[i].axis == 0)
	                            {
	                                position = parts[i].transform.localPosition.x;
	                            }
	                            else if (parts[i].axis == 1)
	                            {
	                                position = parts[i].transform.localPosition.y;
	                            }
	                            else if (parts[i].axis == 2)
	                            {
	                                position = parts[i].transform.localPosition.z;
	                            }
	                            if (position > parts[i].minTrans)
	                            {
	                                parts[i].transform.localPosition -= parts[i].localEuler;
	                            } 
	                            if (parts[i].checkRot)
	                            {
	                                if (parts[i].transform.localPosition.x >= parts[i].sliderDownMin)
	                                {
	                                    if (parts[i].transform.localPosition.x <= parts[i].sliderDownMax)
	                                    {
	                                        Debug.Log("hand dump");
	                                    }
	                                    else
	                                    {
	                                        
	                                    }
	                                }
	                            }
	                        }
	                    }

	                }
                }
	            else if(parts[i].transCycle)
	            {
                   Debug.Log("in cycle ");
                   // transCycle ignores control and limits: maxTrans acts as the angular rate of a
                   // sine, so y swings between -1 and 1 while x and z are held at 0. With maxTrans
                   // 2, one full cycle takes about 3.14 seconds.
                   parts[i].transform.localPosition = new Vector3(0, Mathf.Sin(Time.time * (parts[i].maxTrans)), 0);
                }
                else
	            {
                   // A part that neither moves nor cycles clears both shared flags on every frame.
                   singletonShare.share1.activateDigTrigger = false;
                   singletonShare.share1.activateDumpTrigger = false;
                }
	        }

        }
	}
}
