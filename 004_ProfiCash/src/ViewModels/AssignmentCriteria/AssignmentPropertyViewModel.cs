/*
 * Holds one key/value pair of an assignment criterion, where the key is a transaction field picked
 * from a sorted list. Setting the key coerces the current value to fit that field's type.
 * InitFromModel copies a model's key and then its value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Models.AssignmentCriteria;
using ProfiCash.Interfaces.ViewModels.AssignmentCriteria;
using ProfiCash.Models.AssignmentCriteria;
using ProfiCash.Services.AssignmentCriteria;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.AssignmentCriteria
{
    [IoCRegistration(typeof(IAssignmentPropertyViewModel), IoCInstantiationType.Transient)]
    public class AssignmentPropertyViewModel: PropertyChangedBase, IAssignmentPropertyViewModel
    {
        /// <summary>
        /// Built on first access and then reused by this instance.
        /// </summary>
        public ObservableCollection<ITransactionField> AllKeys => allKeys ?? (allKeys = CreateKeysCollection());

        private static ObservableCollection<ITransactionField> CreateKeysCollection()
        {
            var sorted = TransactionFields.Values.OrderByAlphaNumeric(i => i.Caption);
            var collection = new ObservableCollection<ITransactionField>(sorted);
            // Removing and re-inserting at index 0 puts BELIEBIGES_FELD first and only once,
            // whatever its sorted position.
            collection.Remove(TransactionFields.BELIEBIGES_FELD);
            collection.Insert(0, TransactionFields.BELIEBIGES_FELD);
            return collection;
        }

        public ITransactionField Key
        {
            get => key;
            set
            {
                // The field is stored first, so the checks below read the new key.
                Set(ref key, value);

                // Value-Typen an den Feldtyp angleichen
                if (key.Type == TransactionFieldType.DecimalType)
                {
                    // For example, switching from a string field holding "abc" to a decimal field
                    // resets Value to 0.0M, while an existing decimal is kept.
                    if (!(Value is decimal))
                        Value = 0.0M;
                }
                else if (key.Type == TransactionFieldType.DateTimeType)
                {
                    if (!(Value is DateTime))
                        Value = null;
                }
                else if (key.Type == TransactionFieldType.StringType)
                {
                    if (!(Value is string))
                        Value = null;
                }

                // Runs for every field type, after the type reset.
                Value = key.ValueToMaxLength(Value);
            }
        }

        public object Value
        {
            get => theVal;
            set => Set(ref theVal, value);
        }

        public void InitFromModel(IAssignmentProperty model)
        {
            // Key must come before Value, because the Key setter overwrites Value and would
            // discard the model's value.
            Key = model.Key;
            Value = model.Value;
        }

        private ObservableCollection<ITransactionField> allKeys;
        private ITransactionField key;
        private object theVal;
    }
}
