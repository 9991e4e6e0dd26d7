/// <summary>
/// Identifies which activity layout to show, numbered from 0 for the normal type.
/// </summary>
public enum ActivityUIType {
    NormalType              = 0,
    AccumulateType          = 1,
    SpecialOfferShopType    = 2,
    RepeatTopUpType         = 3,
    KeepTopUpType           = 4,
    GiftBagCodeType         = 5,
    RankType                = 6,
}
