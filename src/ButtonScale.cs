using UnityEngine;

/// <summary>
/// The press effect of a button; a disabled one leaves the button still.
/// </summary>
public class ButtonScale : MonoBehaviour
{
}
