/*
 * Turns an item's buff configuration into runtime buff objects. GetBuffListByItemId reads the
 * item's static data and resolves each of its five buff Id slots to buff static data.
 * GetBuffInstanceByData then builds an object for each one whose Script it recognises.
 */
using StaticData;
using System.Collections.Generic;

public class BuffTool
{
    public static List<BuffBase> GetBuffListByItemId(int itemId)
    {
        List<BuffBase> buffList = new List<BuffBase>();
        ItemStaticData itemData = GlobalFunc.GetStaticDataById<ItemStaticData>(itemId);
        if (itemData != null)
        {
            // Slots are read in order from 1 to 5, so the list keeps slot order. A slot with no
            // static data or an unrecognised script adds nothing, and an unknown item gives an
            // empty list.
            for (int idx = 1; idx <= 5; idx++)
            {
                BuffStaticData buffData = null;
                switch(idx)
                {
                    case 1: buffData = GlobalFunc.GetStaticDataById<BuffStaticData>(itemData.BuffId1); break;
                    case 2: buffData = GlobalFunc.GetStaticDataById<BuffStaticData>(itemData.BuffId2); break;
                    case 3: buffData = GlobalFunc.GetStaticDataById<BuffStaticData>(itemData.BuffId3); break;
                    case 4: buffData = GlobalFunc.GetStaticDataById<BuffStaticData>(itemData.BuffId4); break;
                    case 5: buffData = GlobalFunc.GetStaticDataById<BuffStaticData>(itemData.BuffId5); break;
                }
                if (buffData != null)
                {
                    BuffBase buffBase = GetBuffInstanceByData(buffData);
                    if (buffBase != null)
                    {
                        buffList.Add(buffBase);
                    }
                }
            }
        }
        return buffList;
    }

    static BuffBase GetBuffInstanceByData(BuffStaticData buffData)
    {
        string script = buffData.Script;
        if (script != null)
        {
            // Only BuffScriptAddEffect maps to a type here, taking its effect name from Param1;
            // any other script, or a null one, gives null.
            switch (script)
            {
                case "BuffScriptAddEffect":
                    {
                        BuffAddEffect effectBuff = new BuffAddEffect();
                        effectBuff.EffectName = buffData.Param1;
                        return effectBuff;
                    }
            }
        }
        return null;
    }
}
