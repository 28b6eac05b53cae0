namespace StaticData
{
    /// <summary>
    /// Body slots of worn items; the names match the player's attribute keys. Cloth_Hair..Cloth_Scarf
    /// are the cloth slots; only types below Max_ToServer are kept by the server. Max is 30.
    /// </summary>
    public enum EItemType
    {
        None,
        Cloth_Hair,
        Cloth_Suit,
        Cloth_Coat,
        Cloth_Pant,
        Cloth_Shoes,
        Cloth_Hand,
        Cloth_Head,
        Cloth_Scarf,
        Surface_Hand,
        Surface_Leg,
        Surface_Shirt,
        Surface_Sock,
        Accessory_Hat,
        Accessory_Face,
        Accessory_Wing,
        Accessory_LeftCane,
        Accessory_RightCane,
        Accessory_Shoulder,
        Accessory_Wrist,
        Accessory_Hip,
        Accessory_Arm,
        Accessory_Leg,
        Jewelry_Neck,
        Jewelry_Ear,
        Jewelry_LeftFinger,
        Jewelry_RightFinger,
        Jewelry_Halos,
        Max_ToServer,
        Suit_Halos,
        Max,
    }
}
