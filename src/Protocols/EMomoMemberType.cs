namespace Protocols
{
    /// <summary>
    /// A member's level as the platform gives it (MMSelfInfo.MMVIPLevel); Non for no membership.
    /// </summary>
    public enum EMomoMemberType
    {
        Non = 0,
        Member = 1,
        AnnualMember = 2,
    }
}
