/*
 * Checks an order's JSON for a shop channel; answers through callback.
 */
using System;
using NetMessageCommon;

public interface IPaymentVerifier
{
    /// <summary>
    /// 验证一个订单
    /// </summary>
    void VerifyTransaction(ShopChannelType shopChannelType, string jsonData, Action<bool> callback);
}
