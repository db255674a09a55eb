/*
 * Wraps one collect-list record as IData for list entries and the detail page.
 */
using BRIRETO.TencentCloud.Game.Server.Personal;
using SolleVel;
using UnityEngine;

public class CollectionItemData : IData
{
    public S2C_CollectList_Data.S2C_Data itemData;
    public CollectionItemData(S2C_CollectList_Data.S2C_Data itemData)
    {
        this.itemData = itemData;
    }
}
