using UnityEngine;

/// <summary>
/// Records the session of the role that entered the world.
/// </summary>
public class CommonRecordControl : MonoBehaviour
{
    private string m_RoleId;

    public void BeginRecord(string roleId)
    {
        m_RoleId = roleId;
        GlobalFunc.Log("Record begins for role " + roleId);
    }
}
