/*
 * Adds one to the saved run count each time this component starts.
 */
using UnityEngine;

public class AppRunsCounter : MonoBehaviour
{
    void Start()
    {
       Singleton<PlayerPrefsManager>.Inst.SaveNumberOfRuns( Singleton<PlayerPrefsManager>.Inst.LoadNumberOfRuns() + 1 );
    }
}
