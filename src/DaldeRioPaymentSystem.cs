/// <summary>
/// Two payment systems, Paypal 0 and Xsolla 1, so Paypal is the default value.
/// </summary>
public enum DaldeRioPaymentSystem
{

    Paypal = 0,
    Xsolla = 1,
}
