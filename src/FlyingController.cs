using UnityEngine;

/// <summary>
/// The flyer: each call moves it one step up or down.
/// </summary>
public class FlyingController : MonoBehaviour
{
    public static FlyingController Instance;
    public float step = 0.1f;

    void Awake()
    {
        Instance = this;
    }

    public void MoveUp()
    {
        transform.position += new Vector3(0, step, 0);
    }

    public void MoveDown()
    {
        transform.position -= new Vector3(0, step, 0);
    }
}
