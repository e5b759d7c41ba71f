using UnityEngine;

/// <summary>
/// Base of the tags a view carries: components whose lists point the code at the view's parts
/// (labels, sprites, tweens, buttons) by index.
/// </summary>
public class TagBase : MonoBehaviour
{
}
