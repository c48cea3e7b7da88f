/// <summary>
/// Activity material kinds, the ActivityMaterialChange.nType codes. User.ActivityMaterailChanging
/// stores them in UserFlag.iMaterial1..13 in this order, the same slots that
/// ExchangeActivityData.GetMaterialNum reads for the goods ids 8001..8013, so the values are those
/// ids.
/// </summary>
public enum MaterialEnum
{
    MATERIAL_SELECTHERO1 = ExchangeActivityData.GoodsType.ActivityExchangeType_Material1,
    MATERIAL_SELECTHERO2 = ExchangeActivityData.GoodsType.ActivityExchangeType_Material2,
    MATERIAL_SELECTHERO3 = ExchangeActivityData.GoodsType.ActivityExchangeType_Material3,
    MATERIAL_SELECTHERO4 = ExchangeActivityData.GoodsType.ActivityExchangeType_Material4,
    MATERIAL_SELECTHERO5 = ExchangeActivityData.GoodsType.ActivityExchangeType_Material5,
    MATERIAL_SELECTHERO6 = ExchangeActivityData.GoodsType.ActivityExchangeType_Material6,
    MATERIAL_XUECHI = ExchangeActivityData.GoodsType.ActivityExchangeType_Material7,
    MATERIAL_CHUMO = ExchangeActivityData.GoodsType.ActivityExchangeType_Material8,
    MATERIAL_POSUI = ExchangeActivityData.GoodsType.ActivityExchangeType_Material9,
    MATERIAL_WANGXIAO = ExchangeActivityData.GoodsType.ActivityExchangeType_Material10,
    MATERIAL_XUANJING = ExchangeActivityData.GoodsType.ActivityExchangeType_Material11,
    MATERIAL_YOUMIN = ExchangeActivityData.GoodsType.ActivityExchangeType_Material12,
    MATERIAL_ZONGHESUIPIAN = ExchangeActivityData.GoodsType.ActivityExchangeType_Material13,
}
