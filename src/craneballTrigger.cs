/*
 * Publishes this object as share1.tempcraneBall while a craneBall- or drill-tagged collider is
 * inside it. On exit the field is set to null, whichever object it holds at the time.
 */
using UnityEngine;

public class craneballTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {

        if(col.CompareTag("craneBall") || col.CompareTag("drill"))
        {
            singletonShare.share1.tempcraneBall = this.gameObject;
            
        }
       
    }

    void OnTriggerExit(Collider col)
    {
       if(col.CompareTag("craneBall") || col.CompareTag("drill"))
        {
            singletonShare.share1.tempcraneBall = null;
           
        }

    }

}
