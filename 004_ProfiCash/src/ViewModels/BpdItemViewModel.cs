/*
 * Exposes one IBpd record for editing as a flat set of bindable properties, each reading from and
 * writing to DataStore.Model of the BaseItemViewModel<IBpd> base. Every getter yields null while
 * no model is attached; every setter does nothing then, and also does nothing when the incoming
 * value equals the stored one, so DataStore.SetData sees only real changes. There is no
 * validation, conversion or persistence logic here and no Save override, so whatever checks and
 * storage apply come from the base class and the services it uses.
 */
using System.Linq.Expressions;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// No fields of its own: a different model in DataStore changes what every property returns,
    /// and the setters raise no notifications themselves beyond whatever SetData does.
    /// </summary>
    public class BpdItemViewModel : BaseItemViewModel<IBpd>, IBpdItemViewModel
    {
        public BpdItemViewModel()
        {
        }

        public string USER
        {
            // Strings pass through unchanged: no trimming, length limit or case folding happens on
            // read or write.
            get => DataStore.Model?.USER;
            set
            {
                // The check goes through Equals(object, object), which compares strings ordinally:
                // assigning the same text skips SetData, while a change of letter case alone
                // counts as a difference and is written.
                if (DataStore.Model != null && !Equals(DataStore.Model?.USER, value))
                    DataStore.SetData(this, () => DataStore.Model.USER, value);
            }
        }

        public string BPDNAME
        {
            get => DataStore.Model?.BPDNAME;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BPDNAME, value))
                    DataStore.SetData(this, () => DataStore.Model.BPDNAME, value);
            }
        }

        /// <summary>
        /// Unlike BankItemViewModel.BlzId, changing BLZ here triggers no lookup or reload of a
        /// matching record; only the number is stored.
        /// </summary>
        public int? BLZ
        {
            get => DataStore.Model?.BLZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.BLZ, value))
                    DataStore.SetData(this, () => DataStore.Model.BLZ, value);
            }
        }

        public string UERID
        {
            get => DataStore.Model?.UERID;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.UERID, value))
                    DataStore.SetData(this, () => DataStore.Model.UERID, value);
            }
        }

        public string PASS
        {
            get => DataStore.Model?.PASS;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.PASS, value))
                    DataStore.SetData(this, () => DataStore.Model.PASS, value);
            }
        }

        public string SKEY_A004
        {
            get => DataStore.Model?.SKEY_A004;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.SKEY_A004, value))
                    DataStore.SetData(this, () => DataStore.Model.SKEY_A004, value);
            }
        }

        public string SKEY
        {
            get => DataStore.Model?.SKEY;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.SKEY, value))
                    DataStore.SetData(this, () => DataStore.Model.SKEY, value);
            }
        }

        /// <summary>
        /// Numeric fields accept any int or null with no range check; for example, storing 0 over
        /// null is a change, because Equals(null, 0) is false, and it goes to SetData.
        /// </summary>
        public int? DFUEVERF
        {
            get => DataStore.Model?.DFUEVERF;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.DFUEVERF, value))
                    DataStore.SetData(this, () => DataStore.Model.DFUEVERF, value);
            }
        }

        public int? ANZPINS
        {
            get => DataStore.Model?.ANZPINS;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ANZPINS, value))
                    DataStore.SetData(this, () => DataStore.Model.ANZPINS, value);
            }
        }

        public string KNDID
        {
            get => DataStore.Model?.KNDID;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.KNDID, value))
                    DataStore.SetData(this, () => DataStore.Model.KNDID, value);
            }
        }

        public string HOSTNUA
        {
            get => DataStore.Model?.HOSTNUA;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HOSTNUA, value))
                    DataStore.SetData(this, () => DataStore.Model.HOSTNUA, value);
            }
        }

        /// <summary>
        /// An empty string and null are distinct values here, so clearing a field to an empty
        /// string while the model holds null still counts as a change and is written.
        /// </summary>
        public string URL
        {
            get => DataStore.Model?.URL;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.URL, value))
                    DataStore.SetData(this, () => DataStore.Model.URL, value);
            }
        }

        public string HOSTNAME
        {
            get => DataStore.Model?.HOSTNAME;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HOSTNAME, value))
                    DataStore.SetData(this, () => DataStore.Model.HOSTNAME, value);
            }
        }

        public string HOSTEBICS
        {
            get => DataStore.Model?.HOSTEBICS;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HOSTEBICS, value))
                    DataStore.SetData(this, () => DataStore.Model.HOSTEBICS, value);
            }
        }

        public int? BPZ
        {
            get => DataStore.Model?.BPZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.BPZ, value))
                    DataStore.SetData(this, () => DataStore.Model.BPZ, value);
            }
        }

        /// <summary>
        /// bool? gives three states and null differs from false, so moving from null to false (as a
        /// three-state checkbox can) reaches SetData; only a repeat of the same state is skipped.
        /// </summary>
        public bool? KOMPR_G
        {
            get => DataStore.Model?.KOMPR_G;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.KOMPR_G, value))
                    DataStore.SetData(this, () => DataStore.Model.KOMPR_G, value);
            }
        }

        public bool? KOMPR_P
        {
            get => DataStore.Model?.KOMPR_P;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.KOMPR_P, value))
                    DataStore.SetData(this, () => DataStore.Model.KOMPR_P, value);
            }
        }

        public string MEDIUM
        {
            get => DataStore.Model?.MEDIUM;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.MEDIUM, value))
                    DataStore.SetData(this, () => DataStore.Model.MEDIUM, value);
            }
        }

        public string MEDIUM_ID
        {
            get => DataStore.Model?.MEDIUM_ID;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.MEDIUM_ID, value))
                    DataStore.SetData(this, () => DataStore.Model.MEDIUM_ID, value);
            }
        }

        public string STATUS
        {
            get => DataStore.Model?.STATUS;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.STATUS, value))
                    DataStore.SetData(this, () => DataStore.Model.STATUS, value);
            }
        }

        public int? EBICSVERS
        {
            get => DataStore.Model?.EBICSVERS;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.EBICSVERS, value))
                    DataStore.SetData(this, () => DataStore.Model.EBICSVERS, value);
            }
        }

        public bool? BGLZETTEL
        {
            get => DataStore.Model?.BGLZETTEL;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.BGLZETTEL, value))
                    DataStore.SetData(this, () => DataStore.Model.BGLZETTEL, value);
            }
        }

        /// <summary>
        /// A reader of this flag gets null, not false, both when no model is attached and when the
        /// model itself holds null.
        /// </summary>
        public bool? OHNE_VEU
        {
            get => DataStore.Model?.OHNE_VEU;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.OHNE_VEU, value))
                    DataStore.SetData(this, () => DataStore.Model.OHNE_VEU, value);
            }
        }

        public int? EU_VERSION
        {
            get => DataStore.Model?.EU_VERSION;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.EU_VERSION, value))
                    DataStore.SetData(this, () => DataStore.Model.EU_VERSION, value);
            }
        }

        /// <summary>
        /// The LEN_ properties follow the same int? pass-through; a value set on one leaves the
        /// others untouched, since each names its own model member in the SetData lambda.
        /// </summary>
        public int? LEN_A00
        {
            get => DataStore.Model?.LEN_A00;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.LEN_A00, value))
                    DataStore.SetData(this, () => DataStore.Model.LEN_A00, value);
            }
        }

        public int? LEN_X00
        {
            get => DataStore.Model?.LEN_X00;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.LEN_X00, value))
                    DataStore.SetData(this, () => DataStore.Model.LEN_X00, value);
            }
        }

        public int? LEN_E00
        {
            get => DataStore.Model?.LEN_E00;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.LEN_E00, value))
                    DataStore.SetData(this, () => DataStore.Model.LEN_E00, value);
            }
        }

        /// <summary>
        /// Reading this before a model is attached yields null, the same as a stored null, so the
        /// two cases cannot be told apart from this property alone.
        /// </summary>
        public bool? PROTOKOLL
        {
            get => DataStore.Model?.PROTOKOLL;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.PROTOKOLL, value))
                    DataStore.SetData(this, () => DataStore.Model.PROTOKOLL, value);
            }
        }

    }

}
