namespace WareHouse.wuliubaoxin
{
    /// <summary>
    /// 物流宝接口的字段表：ModelWuliubaoWuliu.setDic（请求字段）和 setDicString（返回/明细字段）按它取对应的字段。
    /// *_back 为返回值的字段表，*ListCreate 为订单、出入库单明细的字段表。
    /// </summary>
    public enum ClsWuliubaoEnumDic
    {
        productAdd,
        productAdd_back,
        productGet,
        productGet_back,
        orderGet,
        orderCreate,
        orderCreate_back,
        orderListCreate,
        orderCancel,
        orderCancel_back,
        orderCreateGetSure,
        orderCreateSure,
        orderCreateSure_back,
        storeGet,
        storeCreate,
        storeListCreate,
        storeSureGet,
        storeSureGet_back,
        storeCancel,
        invoinceDic
    }
}
