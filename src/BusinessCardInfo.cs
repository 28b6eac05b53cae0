/*
 * Holds a role's card details; CloneSelf copies all six properties into a new instance, and
 * RoleName refers to the same string.
 */
using Protocols;

public class BusinessCardInfo
{
    public BusinessCardInfo CloneSelf()
    {
        BusinessCardInfo bci = new BusinessCardInfo();
        bci.RoleId = RoleId;
        bci.IsVIP = IsVIP;
        bci.Level = Level;
        bci.RoleName = RoleName;
        bci.Sex = Sex;
        bci.VIPLevel = VIPLevel;

        return bci;
    }

    public ulong RoleId { get; set; }
    public bool IsVIP { get; set; }
    public int Level { get; set; }
    public string RoleName { get; set; }
    public ESex Sex { get; set; }
    public int VIPLevel { get; set; }
}
