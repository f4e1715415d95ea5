/*
 * Declares one criterion as a pair of a transaction field and an untyped value, together with the
 * field description that knows its caption, kind and maximum length.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models.AssignmentCriteria
{
    public interface IAssignmentProperty : IModel, ICloneable
    {
        ITransactionField Key { get; set; }
        /// <summary>
        /// Typed only as object, so callers must check its runtime type themselves; nothing in this
        /// contract ties it to the key's TransactionFieldType.
        /// </summary>
        object Value { get; set; }
    }
    public interface ITransactionField
    {
        int Id { get; set; }
        string Caption { get; set; }
        TransactionFieldType Type { get; set; }
        int MaxLength { get; set; }

        string DisplayValue(object value);
        string FormatValueToSaveIt(object value);
        object ValueToMaxLength(object value);
    }

    /// <summary>
    /// The three value kinds a field can declare; DisplayValue, FormatValueToSaveIt and
    /// ValueToMaxLength still accept any object regardless of kind.
    /// </summary>
    public enum TransactionFieldType
    {
        StringType,
        DateTimeType,
        DecimalType
    }
}
