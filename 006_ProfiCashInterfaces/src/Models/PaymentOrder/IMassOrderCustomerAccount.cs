/*
 * Bundles an ICustomer, an ICustomerAccount and an IPosition into one cloneable model whose three
 * parts can each be set independently.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models.PaymentOrder
{
    public interface IMassOrderCustomerAccount : IModel, ICloneable
    {
        ICustomer Customer { get; set; }
        ICustomerAccount CustomerAccount { get; set; }
        IPosition Position { get; set; }
    }
}
