/// <summary>
/// A couple: the role ids of its two members.
/// </summary>
public class CoupleData
{
    private ulong m_RoleId;
    private ulong m_LoverId;

    public CoupleData(ulong roleId, ulong loverId)
    {
        m_RoleId = roleId;
        m_LoverId = loverId;
    }

    // The other member of the couple.
    public ulong GetLoverId(ulong roleId)
    {
        return roleId == m_RoleId ? m_LoverId : m_RoleId;
    }
}
