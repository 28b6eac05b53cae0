using System.Collections.Generic;
using Protocols;

/// <summary>
/// VIP state: the page and fairy the VIP panel opens on, and the player's active fairies.
/// </summary>
public class VipLogic
{
    private static VipLogic s_Instance = null;
    public static VipLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new VipLogic();
            }
            return s_Instance;
        }
    }

    public EVipUIActionType ShowAction;
    public EVipSpecialFairy ShowFairyType;
    // Null until the fairy state is known.
    public Dictionary<EVipSpecialFairy, int> VipFairyDic;
}
