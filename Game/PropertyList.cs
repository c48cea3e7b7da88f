/// <summary>
/// Reward attribute kinds of the exchange reward popup (Prize_Activity, Prize_Gain). They follow
/// the money-type codes of Client.GetMoneyIcon, which gives the same icons (1 tongqian,
/// 2 shuijing, 3 yuanbao, 4 gongxun, 5 exp); POWER has no icon.
/// </summary>
public enum PropertyList
{
    PROPERTY_MONEY = 1,
    PROPERTY_GEM = 2,
    PROPERTY_BINDMONEY = 3,
    PROPERTY_GROUPEXP = 4,
    PROPERTY_EXP = 5,
    PROPERTY_POWER = 6,
}
