using Protocols;
using UnityEngine;

/// <summary>
/// 军团战出战成员: the member list of the guild battle box.
/// </summary>
public class GBDispatchView : MonoBehaviour
{
    public void ShowView(DanceGroupWarParticipateMemberListStateNtf ntf)
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// A setting reply carries nothing this view shows.
    /// </summary>
    public void HandleProtobody(ProtoBody body)
    {
    }
}
