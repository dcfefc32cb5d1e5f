using UnityEngine;
using UnityEngine.UI;

public class CategoryNameController : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        GetComponent<Text>().text = UppercaseFirst(Singleton<AppManager>.Inst.AppState.CurrentCategory.Name.ToLower());
    }



    /// <summary>
    /// Null or empty input gives an empty string. Only the first character is raised, and the rest
    /// is left as passed in.
    /// </summary>
    string UppercaseFirst(string s)
    {
        // Check for empty string.
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        // Return char and concat substring.
        char[] a = s.ToCharArray();
        a[0] = char.ToUpper(a[0]);
        return new string(a);
    }
}
