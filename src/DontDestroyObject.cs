/*
 * Keeps this game object across scene loads once its Start runs.
 */
using UnityEngine;

public class DontDestroyObject : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad (gameObject);
    }
}
