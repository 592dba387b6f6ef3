// Stands in for the app-store payment plug-in. No store is reachable, so nothing is ever paid:
// every purchase is answered as failed (unpaid) and no receipt goes to the verifier.
using System.Collections.Generic;

public class PaymentManager
{
    public static PaymentManager Instance
    {
        get { return Singleton<PaymentManager>.getSingleton(); }
    }

    private List<string> m_productIds = new List<string>();
    private IPaymentVerifier m_paymentVerifier = null;

    public void Init(List<string> productIds, IPaymentVerifier paymentVerifier)
    {
        m_productIds = new List<string>(productIds);
        m_paymentVerifier = paymentVerifier;
    }

    public void Buy(string productId)
    {
        // No receipt is made, so the verifier never asks the server to grant anything.
        LogUtil.Info("PaymentManager.Buy. productId = " + productId + " : no store, unpaid.");
    }
}
