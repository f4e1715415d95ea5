namespace ProfiCash.Interfaces.Services.PaymentOrder
{
    /// <summary>
    /// Payment orders kept as imputed orders, in their own table.
    /// </summary>
    public interface IImputedOrderService : IPaymentOrderService
    {
    }
}
