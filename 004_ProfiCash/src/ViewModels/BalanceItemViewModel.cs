/*
 * Exposes one balance record (IBalance) to the UI as bindable properties, each a thin pass-through
 * to the model held in the inherited DataStore. Reads return the model's value, or null while no
 * model is attached. Writes are dropped twice over: while no model is attached, and when the new
 * value equals the current one, so DataStore.SetData only receives real changes. A model must
 * therefore be in DataStore before edits take effect; a property set earlier is silently lost.
 */
using System;
using System.Linq.Expressions;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// All state lives in DataStore.Model from the BaseItemViewModel&lt;IBalance&gt; base and the
    /// class keeps no fields of its own, so a different model changes every property value at once.
    /// </summary>
    public class BalanceItemViewModel : BaseItemViewModel<IBalance>, IBalanceItemViewModel
    {
        public BalanceItemViewModel()
        {
        }

        public string Alias
        {
            // The null-conditional read keeps the getter usable before a model is attached,
            // returning null instead of throwing.
            get => DataStore.Model?.Alias;
            set
            {
                // Equals(object, object) compares the boxed values, so two nulls count as equal
                // and strings compare ordinally; only a differing value reaches SetData, whose
                // lambda names the model member to write.
                if (DataStore.Model != null && !Equals(DataStore.Model?.Alias, value))
                    DataStore.SetData(this, () => DataStore.Model.Alias, value);
            }
        }

        public string Sort
        {
            get => DataStore.Model?.Sort;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Sort, value))
                    DataStore.SetData(this, () => DataStore.Model.Sort, value);
            }
        }

        public int? AuszugsNr
        {
            get => DataStore.Model?.AuszugsNr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.AuszugsNr, value))
                    DataStore.SetData(this, () => DataStore.Model.AuszugsNr, value);
            }
        }

        public DateTime? Datum
        {
            get => DataStore.Model?.Datum;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Datum, value))
                    DataStore.SetData(this, () => DataStore.Model.Datum, value);
            }
        }

        public decimal? SumHaben
        {
            get => DataStore.Model?.SumHaben;
            set
            {
                // Decimal equality is by numeric value, not scale: with SumHaben at 10.5,
                // assigning 10.50m makes Equals true and nothing is written, while assigning null
                // makes it false and the value is cleared through SetData.
                if (DataStore.Model != null && !Equals(DataStore.Model.SumHaben, value))
                    DataStore.SetData(this, () => DataStore.Model.SumHaben, value);
            }
        }

        public decimal? SumSoll
        {
            get => DataStore.Model?.SumSoll;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.SumSoll, value))
                    DataStore.SetData(this, () => DataStore.Model.SumSoll, value);
            }
        }

        public decimal? StartSld
        {
            get => DataStore.Model?.StartSld;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.StartSld, value))
                    DataStore.SetData(this, () => DataStore.Model.StartSld, value);
            }
        }

        public string StartSH
        {
            get => DataStore.Model?.StartSH;
            set
            {
                // Null and the empty string differ here: with StartSH null, assigning an empty
                // string passes the check and is written.
                if (DataStore.Model != null && !Equals(DataStore.Model?.StartSH, value))
                    DataStore.SetData(this, () => DataStore.Model.StartSH, value);
            }
        }

        public decimal? EndSld
        {
            get => DataStore.Model?.EndSld;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.EndSld, value))
                    DataStore.SetData(this, () => DataStore.Model.EndSld, value);
            }
        }

        public string EndSH
        {
            get => DataStore.Model?.EndSH;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.EndSH, value))
                    DataStore.SetData(this, () => DataStore.Model.EndSH, value);
            }
        }

        public int? Typ
        {
            get => DataStore.Model?.Typ;
            set
            {
                // No range or allowed-value check happens on Typ, so any int, or null, is handed
                // to SetData as given.
                if (DataStore.Model != null && !Equals(DataStore.Model.Typ, value))
                    DataStore.SetData(this, () => DataStore.Model.Typ, value);
            }
        }

        public string WKZ
        {
            get => DataStore.Model?.WKZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.WKZ, value))
                    DataStore.SetData(this, () => DataStore.Model.WKZ, value);
            }
        }

        public int? BLZ
        {
            get => DataStore.Model?.BLZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.BLZ, value))
                    DataStore.SetData(this, () => DataStore.Model.BLZ, value);
            }
        }

        public long? KontoNr
        {
            get => DataStore.Model?.KontoNr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.KontoNr, value))
                    DataStore.SetData(this, () => DataStore.Model.KontoNr, value);
            }
        }
    }

}
