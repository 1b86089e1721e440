using UnityEngine;

/// <summary>
/// Sits on the bubble above a weight: the crane's hook inside it enables the hook button, and once
/// the hook is pressed the weight hangs on hookLower's joint until craneHook releases it.
/// </summary>
public class craneHookTrigger : MonoBehaviour {

    public Rigidbody weight;

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject == singletonShare.share1.hook)
        {
            singletonShare.share1.craneHookAct.interactable = true;
            if (singletonShare.share1.craneHooked && !singletonShare.share1.handFul)
            {
                singletonShare.share1.hookLower.GetComponent<HingeJoint>().connectedBody = weight;
                weight.isKinematic = true;
                weight.interpolation = RigidbodyInterpolation.Interpolate;
                singletonShare.share1.handFul = true;
                singletonShare.share1.tempHooked = this.gameObject;
                this.gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject == singletonShare.share1.hook && !singletonShare.share1.craneHooked)
        {
            singletonShare.share1.craneHookAct.interactable = false;
        }
    }
}
