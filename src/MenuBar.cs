using UnityEngine;

/// <summary>
/// The world's menu bar; its role button would open the role window, which the program lacks.
/// </summary>
public class MenuBar : MonoBehaviour
{
    public void OnRoleBtnClick()
    {
    }
}
