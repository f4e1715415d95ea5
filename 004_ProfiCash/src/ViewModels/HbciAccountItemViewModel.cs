/*
 * Wraps one HBCI account record for editing, exposing KTOID, USER and HBCIID as string properties
 * backed by the IHbciAccount in the inherited DataStore.Model. Each getter returns null while no
 * model is loaded, and each setter forwards a changed value to DataStore.SetData only when a model
 * exists.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels;
using System;
using System.Linq.Expressions;

namespace ProfiCash.ViewModels
{
    public class HbciAccountItemViewModel : Base.BaseItemViewModel<IHbciAccount>, IHbciAccountItemViewModel
    {
        #region Constructor

        /// <summary>
        /// Holds no state of its own; everything lives in the inherited DataStore.
        /// </summary>
        public HbciAccountItemViewModel()
        {

        }

        #endregion


        #region Property - KTOID

        public String KTOID
        {
            get
            {
                return DataStore.Model?.KTOID;
            }
            set
            {
                // Equals on two strings compares text by value, so re-entering the same KTOID does
                // not reach SetData, and null over null counts as equal too.
                if (DataStore.Model != null && !Equals(DataStore.Model?.KTOID, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.KTOID, value);
                }
            }
        }

        #endregion

        #region Property - USER

        public String USER
        {
            get
            {
                return DataStore.Model?.USER;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.USER, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.USER, value);
                }
            }
        }

        #endregion

        #region Property - HBCIID

        public String HBCIID
        {
            get
            {
                return DataStore.Model?.HBCIID;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HBCIID, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.HBCIID, value);
                }
            }
        }

        #endregion

    }
}
