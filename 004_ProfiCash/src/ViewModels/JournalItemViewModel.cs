/*
 * Exposes the fields of an IJournal model, held in the inherited DataStore, as nullable
 * properties. Every getter reads straight from DataStore.Model and yields null while no model is
 * loaded. Every setter does nothing without a model and skips values equal to the current one. Any
 * other value goes, with a lambda naming the model member, to DataStore.SetData, so writes pass
 * through the store instead of assigning the model directly.
 */
using System;
using System.Linq.Expressions;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.ViewModels
{
    public class JournalItemViewModel : BaseItemViewModel<IJournal>, IJournalItemViewModel
    {

        #region Properties

        /// <summary>
        /// ContayerProperty Datum
        /// </summary>
        public int? Datum
        {
            get
            {
                // Without a model there is nothing to read, so null is returned rather than
                // dereferencing a missing DataStore.Model.
                if (DataStore.Model != null)
                    return DataStore.Model.Datum;
                else
                    return null;
            }
            set
            {
                // A value set while no model is loaded is dropped, not kept for a later model.
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model.Datum, value))
                        DataStore.SetData(this, () => DataStore.Model.Datum, value);
            }
        }

        /// <summary>
        /// Zeit uses the same guarded read and write as Datum, against the model's Zeit member.
        /// </summary>
        public int? Zeit
        {
            get
            {
                if (DataStore.Model != null)
                    return DataStore.Model.Zeit;
                else
                    return null;
            }
            set
            {
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model.Zeit, value))
                        DataStore.SetData(this, () => DataStore.Model.Zeit, value);
            }
        }

        /// <summary>
        /// ContayerProperty User
        /// </summary>
        public string User
        {
            get
            {
                // For a string, default is null, so an unloaded model reads the same as a model
                // whose User is null.
                if (DataStore.Model != null)
                    return DataStore.Model?.User;
                else
                    return default;
            }
            set
            {
                // Object.Equals compares string contents, so a different string instance with the
                // same characters makes no SetData call.
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model?.User, value))
                        DataStore.SetData(this, () => DataStore.Model.User, value);
            }
        }

        /// <summary>
        /// ContayerProperty Datei
        /// </summary>
        public string Datei
        {
            get
            {
                if (DataStore.Model != null)
                    return DataStore.Model?.Datei;
                else
                    return default;
            }
            set
            {
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model?.Datei, value))
                        DataStore.SetData(this, () => DataStore.Model.Datei, value);
            }
        }

        /// <summary>
        /// ContayerProperty Titel
        /// </summary>
        public string Titel
        {
            get
            {
                if (DataStore.Model != null)
                    return DataStore.Model?.Titel;
                else
                    return default;
            }
            set
            {
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model?.Titel, value))
                        DataStore.SetData(this, () => DataStore.Model.Titel, value);
            }
        }

        /// <summary>
        /// ContayerProperty Alias
        /// </summary>
        public string Alias
        {
            get
            {
                if (DataStore.Model != null)
                    return DataStore.Model?.Alias;
                else
                    return default;
            }
            set
            {
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model?.Alias, value))
                        DataStore.SetData(this, () => DataStore.Model.Alias, value);
            }
        }


        #endregion properties
    }
}
