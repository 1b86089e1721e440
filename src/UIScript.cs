/*
 * Hold-to-move button: pointer down sets Up or Down according to this object's tag, and pointer up
 * clears it. While a flag is set, Update calls FlyingController's MoveUp or MoveDown every frame.
 * A tag other than UpBut or DownBut does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class UIScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool Up, Down;
	// Update is called once per frame
	void Update ()
    {
        if(Up)
        {
            FlyingController.Instance.MoveUp();
        }
        if(Down)
        {
            FlyingController.Instance.MoveDown();
        }
	}

    public void OnPointerDown(PointerEventData data)
    {
        if (gameObject.CompareTag("UpBut"))
            Up = true;
        else if (gameObject.CompareTag("DownBut"))
            Down = true;
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (gameObject.CompareTag("UpBut"))
            Up = false;
        else if (gameObject.CompareTag("DownBut"))
            Down = false;
    }
}
