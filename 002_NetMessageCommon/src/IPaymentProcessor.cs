/*
 * Store purchase contract: Init takes the name of the GameObject that receives messages and the
 * full list of product IDs; Buy starts a purchase of one product ID.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;

public interface IPaymentProcessor {
    /// <summary>
    /// 初始化，加载所以的产品ID
    /// </summary>
    /// <param name="gameObjectName">消息接听接受对象名称</param>
    /// <param name="allProductId">会导入所有的产品IDList</param>
    void Init(string gameObjectName,List<string> allProductId);

    /// <summary>
    /// 购买某商品
    /// </summary>
    /// <param name="productId">购买商品ID</param>
    void Buy(string productId);
}
