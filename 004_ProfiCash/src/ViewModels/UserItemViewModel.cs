/*
 * Binds the members of an IUser model to the UI as pass-through properties, with no save or
 * validation logic of its own. Every getter reads from DataStore.Model and returns null while no
 * model is loaded. Every setter ignores the write in that case; otherwise it calls
 * DataStore.SetData only when object.Equals reports that the new value differs from the model's.
 * The class is registered against IUserItemViewModel with InstancePerDependency, and since it
 * overrides nothing, any Save behaviour comes from BaseItemViewModel.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
	[IoCRegistration(typeof(IUserItemViewModel), IoCInstantiationType.InstancePerDependency)]
	public class UserItemViewModel : BaseItemViewModel<ProfiCash.Interfaces.Models.IUser>,
		ProfiCash.Interfaces.ViewModels.IUserItemViewModel
	{
        public UserItemViewModel()
		{
		}


        /// <summary>
        /// For int? members object.Equals compares the boxed numbers, so changing FrmNr from 3 to 3
        /// is skipped, while 3 to null or null to 3 reaches SetData.
        /// </summary>
        public int? FrmNr
        {
	        get => DataStore.Model?.FrmNr;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.FrmNr, value))
		        {
			        // The lambda tells SetData which model member to update; assigning Model.FrmNr
			        // directly would not go through DataStore.
			        DataStore.SetData(this, () => DataStore.Model.FrmNr, value);
		        }
	        }
        }

        /// <summary>
        /// Strings compare by content here: an existing "abc" and a new "abc" built elsewhere count
        /// as equal, so no SetData call is made.
        /// </summary>
        public string UserValue
        {
	        get => DataStore.Model?.UserValue;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.UserValue, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.UserValue, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// The value is handed on exactly as given. Assigning null while a model is loaded and the
        /// current value is non-null reaches SetData with null.
        /// </summary>
        public string Passwort
        {
	        get => DataStore.Model?.Passwort;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Passwort, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Passwort, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// bool? members are tri-state: moving from null to false counts as a change because
        /// Equals(null, false) is false, so SetData is called.
        /// </summary>
        public bool? Dat_erl
        {
	        get => DataStore.Model?.Dat_erl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Dat_erl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Dat_erl, value);
		        }
	        }
        }

        /// <summary>
        /// Setting true twice in a row calls SetData only the first time, since the second write
        /// finds the model already true.
        /// </summary>
        public bool? Dta_erl
        {
	        get => DataStore.Model?.Dta_erl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Dta_erl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Dta_erl, value);
		        }
	        }
        }

        public bool? Sta_erl
        {
	        get => DataStore.Model?.Sta_erl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Sta_erl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Sta_erl, value);
		        }
	        }
        }

        /// <summary>
        /// While DataStore.Model is null a binding can still assign here; the value is discarded
        /// and the getter keeps returning null.
        /// </summary>
        public bool? Dfue_erl
        {
	        get => DataStore.Model?.Dfue_erl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Dfue_erl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Dfue_erl, value);
		        }
	        }
        }

        public bool? Tan_erl
        {
	        get => DataStore.Model?.Tan_erl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Tan_erl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Tan_erl, value);
		        }
	        }
        }

        /// <summary>
        /// Each flag setter is independent: changing one leaves the other flags untouched, and no
        /// combination of them is checked here.
        /// </summary>
        public bool? Verw_erl
        {
	        get => DataStore.Model?.Verw_erl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Verw_erl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Verw_erl, value);
		        }
	        }
        }

        /// <summary>
        /// Unlike the int? and bool? members, string setters test the model in a separate outer if,
        /// but the outcome is the same: no model, no write.
        /// </summary>
        public string EU_PW_A004
        {
	        get => DataStore.Model?.EU_PW_A004;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.EU_PW_A004, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.EU_PW_A004, value);
		            }
		        }
	        }
        }

        public string EU_PW
        {
	        get => DataStore.Model?.EU_PW;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.EU_PW, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.EU_PW, value);
		            }
		        }
	        }
        }

        public string EU_SK_A004
        {
	        get => DataStore.Model?.EU_SK_A004;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.EU_SK_A004, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.EU_SK_A004, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Stored as entered, with no normalisation or existence check, so "C:\keys" and "C:\keys\"
        /// count as different values and switching between them is written.
        /// </summary>
        public string EU_SKPATH
        {
	        get => DataStore.Model?.EU_SKPATH;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.EU_SKPATH, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.EU_SKPATH, value);
		            }
		        }
	        }
        }

        public bool? EU_PWSPEI
        {
	        get => DataStore.Model?.EU_PWSPEI;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.EU_PWSPEI, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.EU_PWSPEI, value);
		        }
	        }
        }

        /// <summary>
        /// Like every bool? member, null can be assigned on purpose; it replaces true or false on
        /// the model through SetData.
        /// </summary>
        public bool? Uschr_erl
        {
	        get => DataStore.Model?.Uschr_erl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Uschr_erl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Uschr_erl, value);
		        }
	        }
        }

        /// <summary>
        /// A null result can mean either that no model is loaded or that the model's text is null,
        /// so this property alone cannot tell the two apart.
        /// </summary>
        public string RKF
        {
	        get => DataStore.Model?.RKF;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.RKF, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.RKF, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// This setter enforces no length or format; whatever text the view binds is handed to
        /// SetData.
        /// </summary>
        public string Menu
        {
	        get => DataStore.Model?.Menu;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Menu, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Menu, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// String equality is ordinal and case-sensitive, so "Left" replacing "left" is treated as
        /// a change and written.
        /// </summary>
        public string WinPos
        {
	        get => DataStore.Model?.WinPos;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.WinPos, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.WinPos, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Field199Pos, Field209Pos, Field225Pos, Field228Pos and Field251Pos each write only their
        /// own model member; none reads or adjusts another.
        /// </summary>
        public string Field199Pos
        {
	        get => DataStore.Model?.Field199Pos;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Field199Pos, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Field199Pos, value);
		            }
		        }
	        }
        }

        public string Field209Pos
        {
	        get => DataStore.Model?.Field209Pos;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Field209Pos, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Field209Pos, value);
		            }
		        }
	        }
        }

        public string SPK
        {
	        get => DataStore.Model?.SPK;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.SPK, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.SPK, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Leading or trailing spaces are kept, so " dir" and "dir" are different values and
        /// switching between them calls SetData.
        /// </summary>
        public string HBCIKeyDir
        {
	        get => DataStore.Model?.HBCIKeyDir;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.HBCIKeyDir, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.HBCIKeyDir, value);
		            }
		        }
	        }
        }

        public bool? Split_erl
        {
	        get => DataStore.Model?.Split_erl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Split_erl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Split_erl, value);
		        }
	        }
        }

        /// <summary>
        /// Writing this flag updates only this model member; no other property of the class changes
        /// in response.
        /// </summary>
        public bool? Gesperrt
        {
	        get => DataStore.Model?.Gesperrt;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Gesperrt, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Gesperrt, value);
		        }
	        }
        }

        /// <summary>
        /// Any int, including negatives, is accepted, and no relation to Max_fehl is enforced:
        /// Anz_fehl 5 with Max_fehl 3 is stored as given.
        /// </summary>
        public int? Anz_fehl
        {
	        get => DataStore.Model?.Anz_fehl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Anz_fehl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Anz_fehl, value);
		        }
	        }
        }

        /// <summary>
        /// Zero is handled like any other number: Equals(0, null) is false, so replacing null with
        /// 0 is written.
        /// </summary>
        public int? Max_fehl
        {
	        get => DataStore.Model?.Max_fehl;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Max_fehl, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Max_fehl, value);
		        }
	        }
        }

        public bool? Kto_neu
        {
	        get => DataStore.Model?.Kto_neu;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Kto_neu, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Kto_neu, value);
		        }
	        }
        }

        /// <summary>
        /// Proxy_User, Proxy_Pass and ProxyAuth are set independently; nothing here changes
        /// Proxy_User or Proxy_Pass when ProxyAuth changes.
        /// </summary>
        public string Proxy_User
        {
	        get => DataStore.Model?.Proxy_User;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Proxy_User, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Proxy_User, value);
		            }
		        }
	        }
        }

        public string Proxy_Pass
        {
	        get => DataStore.Model?.Proxy_Pass;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Proxy_Pass, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Proxy_Pass, value);
		            }
		        }
	        }
        }

        public string EU_US_A004
        {
	        get => DataStore.Model?.EU_US_A004;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.EU_US_A004, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.EU_US_A004, value);
		            }
		        }
	        }
        }

        public string EU_US_A003
        {
	        get => DataStore.Model?.EU_US_A003;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.EU_US_A003, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.EU_US_A003, value);
		            }
		        }
	        }
        }

        public string FTAMKeyDir
        {
	        get => DataStore.Model?.FTAMKeyDir;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.FTAMKeyDir, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.FTAMKeyDir, value);
		            }
		        }
	        }
        }

        public string Field225Pos
        {
	        get => DataStore.Model?.Field225Pos;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Field225Pos, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Field225Pos, value);
		            }
		        }
	        }
        }

        public string Field228Pos
        {
	        get => DataStore.Model?.Field228Pos;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Field228Pos, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Field228Pos, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Icons and Iconstyle are separate members; writing one never updates the other.
        /// </summary>
        public string Icons
        {
	        get => DataStore.Model?.Icons;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Icons, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Icons, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Any int? is accepted with no range check, and PassDatum is not recalculated when this
        /// value changes.
        /// </summary>
        public int? PassTage
        {
	        get => DataStore.Model?.PassTage;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.PassTage, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.PassTage, value);
		        }
	        }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs from the stored one just
        /// in DateTimeKind counts as unchanged and SetData is skipped.
        /// </summary>
        public System.DateTime? PassDatum
        {
	        get => DataStore.Model?.PassDatum;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.PassDatum, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.PassDatum, value);
		            }
		        }
	        }
        }

        public string TxtSchl
        {
	        get => DataStore.Model?.TxtSchl;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.TxtSchl, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.TxtSchl, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Toggling true, then false, then true again makes two SetData calls, one for each actual
        /// change.
        /// </summary>
        public bool? ProxyAuth
        {
	        get => DataStore.Model?.ProxyAuth;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.ProxyAuth, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.ProxyAuth, value);
		        }
	        }
        }

        /// <summary>
        /// Kept as a string, so values compare as text: "1" and "01" differ, and switching between
        /// them is written.
        /// </summary>
        public string User_Art
        {
	        get => DataStore.Model?.User_Art;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.User_Art, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.User_Art, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Profil_M and Profil_K are distinct members; writing one leaves the other as it was.
        /// </summary>
        public string Profil_M
        {
	        get => DataStore.Model?.Profil_M;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Profil_M, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Profil_M, value);
		            }
		        }
	        }
        }

        public string Profil_K
        {
	        get => DataStore.Model?.Profil_K;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Profil_K, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Profil_K, value);
		            }
		        }
	        }
        }

        public string VRRS_Name
        {
	        get => DataStore.Model?.VRRS_Name;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.VRRS_Name, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.VRRS_Name, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Like VRRS_Name, the value passes through untouched; assigning the stored text again is a
        /// no-op.
        /// </summary>
        public string VRRS_Pass
        {
	        get => DataStore.Model?.VRRS_Pass;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.VRRS_Pass, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.VRRS_Pass, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// Assigning the current value, such as false over false, returns without calling SetData.
        /// </summary>
        public bool? NoUpdate
        {
	        get => DataStore.Model?.NoUpdate;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.NoUpdate, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.NoUpdate, value);
		        }
	        }
        }

        public string Field251Pos
        {
	        get => DataStore.Model?.Field251Pos;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Field251Pos, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Field251Pos, value);
		            }
		        }
	        }
        }

        /// <summary>
        /// An int? like FrmNr and PassTage: null and numbers compare through boxed Equals, so 2
        /// over null is written and 2 over 2 is not.
        /// </summary>
        public int? Iconstyle
        {
	        get => DataStore.Model?.Iconstyle;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Iconstyle, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Iconstyle, value);
		        }
	        }
        }
    }
}
