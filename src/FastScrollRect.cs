using UnityEngine.UI;

/// <summary>
/// The scroll view of the page list; it scrolls as a plain ScrollRect does.
/// </summary>
public class FastScrollRect : ScrollRect {
}
