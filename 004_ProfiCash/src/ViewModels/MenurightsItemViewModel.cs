/*
 * Wraps an IMenurights model from the inherited DataStore and exposes User, Art and Menue through
 * the same guarded pattern. Getters return null while no model is loaded. With a model, setters
 * forward only changed values to DataStore.SetData.
 */
using System;
using System.Linq.Expressions;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.Models;
using ProfiCash.Common.Attributes;

namespace ProfiCash.ViewModels
{
    public class MenurightsItemViewModel : BaseItemViewModel<IMenurights>, IMenurightsItemViewModel
    {

        #region Properties

        /// <summary>
        /// ContayerProperty User
        /// </summary>
        [Required, MaxLength( 20)]
        public string User
        {
            get
            {
                if (DataStore.Model != null)
                    return DataStore.Model?.User;
                else
                    return default;
            }
            set
            {
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model?.User, value))
                        DataStore.SetData(this, () => DataStore.Model.User, value);
            }
        }

        /// <summary>
        /// ContayerProperty Art
        /// </summary>
        [Required, MaxLength( 1)]
        public int? Art
        {
            get
            {
                if (DataStore.Model != null)
                    return DataStore.Model.Art;
                else
                    return null;
            }
            set
            {
                // Object.Equals compares the boxed int? values, so changing Art from null to 1
                // calls SetData, while setting 1 over 1 does not.
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model.Art, value))
                        DataStore.SetData(this, () => DataStore.Model.Art, value);
            }
        }

        /// <summary>
        /// ContayerProperty Menue
        /// </summary>
        [Required, MaxLength( 64)]
        public string Menue
        {
            get
            {
                if (DataStore.Model != null)
                    return DataStore.Model?.Menue;
                else
                    return default;
            }
            set
            {
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model?.Menue, value))
                        DataStore.SetData(this, () => DataStore.Model.Menue, value);
            }
        }


        #endregion properties
    }
}
