using UnityEngine;

public class ScreensScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
