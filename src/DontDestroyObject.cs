/*
 * Keeps the attached GameObject alive across scene loads.
 */
using UnityEngine;

public class DontDestroyObject : MonoBehaviour
{

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

}
