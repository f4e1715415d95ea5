/*
 * Presents one IHbciUser model, held by the inherited DataStore, as a bindable item view model by
 * exposing each model member as a property of the same name and type. Every getter reads straight
 * from DataStore.Model and returns null while no model is attached. Every setter does nothing
 * while the model is null. Otherwise it passes the new value to DataStore.SetData, together with
 * an expression naming the target model member, but only when the value differs from the current
 * one. The class holds no fields of its own, so a model must be attached to the store before any
 * edit has an effect.
 */
using ProfiCash.Interfaces.ViewModels;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels {
    /// <summary>
    /// Inherits its DataStore from BaseItemViewModel with IHbciUser as the type argument.
    /// DataStore.Model is therefore typed as that interface, and each property below maps onto the
    /// model member with the same name.
    /// </summary>
    public class HbciUserItemViewModel :
    BaseItemViewModel<IHbciUser>,
    IHbciUserItemViewModel {

        #region Constructors

        /// <summary>
        /// Takes no arguments and sets nothing up. Until the base class's store receives a model,
        /// every property reads as null and every assignment is dropped without any error.
        /// </summary>
        public HbciUserItemViewModel() { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The null test on DataStore.Model comes first on purpose. The lambda given to SetData
        /// refers to Model without a null-conditional, so it is only created for an attached model.
        /// The static object.Equals treats two nulls as equal and otherwise uses string value
        /// equality. For example, assigning "abc" over "abc" makes no SetData call, but assigning
        /// "" over null does, because an empty string and null are different values.
        /// </summary>
        public string USER {
            get { return DataStore.Model?.USER; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.USER, value)) DataStore.SetData(this, () => DataStore.Model.USER, value); }
        }
        
        
        /// <summary>
        /// The getter returns null both when no model is attached and when the model's own value is
        /// null. A null read alone therefore cannot tell a detached view model from an empty field.
        /// </summary>
        public string HBCIID {
            get { return DataStore.Model?.HBCIID; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.HBCIID, value)) DataStore.SetData(this, () => DataStore.Model.HBCIID, value); }
        }
        
        
        /// <summary>
        /// For nullable numbers, both sides are boxed before the comparison. Setting 5 over 5
        /// compares equal boxed ints and is skipped, null over null is skipped, and 5 over null
        /// reaches SetData. The second DataStore.Model needs no ?. because the &amp;&amp; has
        /// already ruled out null.
        /// </summary>
        public int? BLZ {
            get { return DataStore.Model?.BLZ; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.BLZ, value)) DataStore.SetData(this, () => DataStore.Model.BLZ, value); }
        }
        
        
        public string BENUTZER {
            get { return DataStore.Model?.BENUTZER; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.BENUTZER, value)) DataStore.SetData(this, () => DataStore.Model.BENUTZER, value); }
        }
        
        
        public string KUNDENID {
            get { return DataStore.Model?.KUNDENID; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.KUNDENID, value)) DataStore.SetData(this, () => DataStore.Model.KUNDENID, value); }
        }
        
        
        /// <summary>
        /// This property is handled exactly like the other strings. The value is passed through
        /// unchanged and compared ordinally and case-sensitively, so "1234" over "1234" is skipped
        /// but any change in letter case is written.
        /// </summary>
        public string PIN {
            get { return DataStore.Model?.PIN; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.PIN, value)) DataStore.SetData(this, () => DataStore.Model.PIN, value); }
        }
        
        
        public int? KOMMPARA {
            get { return DataStore.Model?.KOMMPARA; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.KOMMPARA, value)) DataStore.SetData(this, () => DataStore.Model.KOMMPARA, value); }
        }
        
        
        public int? MEDIUM {
            get { return DataStore.Model?.MEDIUM; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.MEDIUM, value)) DataStore.SetData(this, () => DataStore.Model.MEDIUM, value); }
        }
        
        
        public int? VERFAHREN {
            get { return DataStore.Model?.VERFAHREN; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.VERFAHREN, value)) DataStore.SetData(this, () => DataStore.Model.VERFAHREN, value); }
        }
        
        
        public string ADRESSE_1 {
            get { return DataStore.Model?.ADRESSE_1; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ADRESSE_1, value)) DataStore.SetData(this, () => DataStore.Model.ADRESSE_1, value); }
        }
        
        
        public string ADRESSE_2 {
            get { return DataStore.Model?.ADRESSE_2; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ADRESSE_2, value)) DataStore.SetData(this, () => DataStore.Model.ADRESSE_2, value); }
        }
        
        
        public string ZUSATZ_2 {
            get { return DataStore.Model?.ZUSATZ_2; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZUSATZ_2, value)) DataStore.SetData(this, () => DataStore.Model.ZUSATZ_2, value); }
        }
        
        
        public string SICHDAT {
            get { return DataStore.Model?.SICHDAT; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.SICHDAT, value)) DataStore.SetData(this, () => DataStore.Model.SICHDAT, value); }
        }
        
        
        public string ID_SICHDAT {
            get { return DataStore.Model?.ID_SICHDAT; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ID_SICHDAT, value)) DataStore.SetData(this, () => DataStore.Model.ID_SICHDAT, value); }
        }
        
        
        public string NAME_SICHD {
            get { return DataStore.Model?.NAME_SICHD; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.NAME_SICHD, value)) DataStore.SetData(this, () => DataStore.Model.NAME_SICHD, value); }
        }
        
        
        public string FLAG {
            get { return DataStore.Model?.FLAG; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.FLAG, value)) DataStore.SetData(this, () => DataStore.Model.FLAG, value); }
        }
        
        
        /// <summary>
        /// This property is kept apart from KOMMPARA above. The class keeps no link between the
        /// two, and each one reads and writes only its own model member.
        /// </summary>
        public int? OKOMMPARA {
            get { return DataStore.Model?.OKOMMPARA; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.OKOMMPARA, value)) DataStore.SetData(this, () => DataStore.Model.OKOMMPARA, value); }
        }
        
        
        public string OADRESSE {
            get { return DataStore.Model?.OADRESSE; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.OADRESSE, value)) DataStore.SetData(this, () => DataStore.Model.OADRESSE, value); }
        }
        
        
        public string OZUSATZ {
            get { return DataStore.Model?.OZUSATZ; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.OZUSATZ, value)) DataStore.SetData(this, () => DataStore.Model.OZUSATZ, value); }
        }
        
        
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. A Local value and a Utc value
        /// with the same ticks therefore count as equal, so assigning one over the other is skipped
        /// and the stored Kind stays unchanged.
        /// </summary>
        public DateTime? MTT_DATUM {
            get { return DataStore.Model?.MTT_DATUM; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.MTT_DATUM, value)) DataStore.SetData(this, () => DataStore.Model.MTT_DATUM, value); }
        }
        
        
        /// <summary>
        /// Boxed long values compare by value, so setting 42 over 42 is skipped and no SetData call
        /// is made. A null assignment over a stored number is always forwarded.
        /// </summary>
        public long? MTT_NR {
            get { return DataStore.Model?.MTT_NR; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.MTT_NR, value)) DataStore.SetData(this, () => DataStore.Model.MTT_NR, value); }
        }
        
        
        public int? MTT_STATUS {
            get { return DataStore.Model?.MTT_STATUS; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.MTT_STATUS, value)) DataStore.SetData(this, () => DataStore.Model.MTT_STATUS, value); }
        }
        
        
        /// <summary>
        /// This property has three states: true, false and null. Equals treats null and false as
        /// different, so changing an unset flag to false still goes through SetData. Assigning null
        /// over false is forwarded as well.
        /// </summary>
        public Boolean? OHNE_UPD {
            get { return DataStore.Model?.OHNE_UPD; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.OHNE_UPD, value)) DataStore.SetData(this, () => DataStore.Model.OHNE_UPD, value); }
        }
        
        
        public int? KEYNR {
            get { return DataStore.Model?.KEYNR; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.KEYNR, value)) DataStore.SetData(this, () => DataStore.Model.KEYNR, value); }
        }
        
        
        public int? MODLEN {
            get { return DataStore.Model?.MODLEN; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.MODLEN, value)) DataStore.SetData(this, () => DataStore.Model.MODLEN, value); }
        }
        
        
        public string ZSV_TLN {
            get { return DataStore.Model?.ZSV_TLN; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_TLN, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_TLN, value); }
        }
        
        
        public string ZSV_ALIAS {
            get { return DataStore.Model?.ZSV_ALIAS; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_ALIAS, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_ALIAS, value); }
        }
        
        
        public string ZSV_TANMED {
            get { return DataStore.Model?.ZSV_TANMED; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_TANMED, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_TANMED, value); }
        }
        
        
        /// <summary>
        /// ZSV is numeric, while ZSV_1 to ZSV_10 below are strings. Each of these properties is
        /// forwarded independently, so this class never changes one of them when another is set.
        /// </summary>
        public int? ZSV {
            get { return DataStore.Model?.ZSV; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.ZSV, value)) DataStore.SetData(this, () => DataStore.Model.ZSV, value); }
        }
        
        
        public string ZSV_1 {
            get { return DataStore.Model?.ZSV_1; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_1, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_1, value); }
        }
        
        
        public string ZSV_2 {
            get { return DataStore.Model?.ZSV_2; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_2, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_2, value); }
        }
        
        
        public string ZSV_3 {
            get { return DataStore.Model?.ZSV_3; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_3, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_3, value); }
        }
        
        
        public string ZSV_4 {
            get { return DataStore.Model?.ZSV_4; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_4, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_4, value); }
        }
        
        
        public string ZSV_5 {
            get { return DataStore.Model?.ZSV_5; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_5, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_5, value); }
        }
        
        
        public string ZSV_6 {
            get { return DataStore.Model?.ZSV_6; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_6, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_6, value); }
        }
        
        
        public string ZSV_7 {
            get { return DataStore.Model?.ZSV_7; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_7, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_7, value); }
        }
        
        
        public string ZSV_8 {
            get { return DataStore.Model?.ZSV_8; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_8, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_8, value); }
        }
        
        
        public string ZSV_9 {
            get { return DataStore.Model?.ZSV_9; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_9, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_9, value); }
        }
        
        
        public string ZSV_10 {
            get { return DataStore.Model?.ZSV_10; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.ZSV_10, value)) DataStore.SetData(this, () => DataStore.Model.ZSV_10, value); }
        }
        
        
        /// <summary>
        /// This property follows the same pattern as the other string properties. An unchanged
        /// value, including null over null, skips SetData, and an assignment made while no model is
        /// attached is silently discarded.
        /// </summary>
        public string CID {
            get { return DataStore.Model?.CID; }
            set {if(DataStore.Model != null && !Equals(DataStore.Model?.CID, value)) DataStore.SetData(this, () => DataStore.Model.CID, value); }
        }
        
        
        /// <summary>
        /// This flag has the same three-state behaviour as OHNE_UPD above. Setting true over true
        /// is skipped, while true over null or false is forwarded to SetData.
        /// </summary>
        public Boolean? AUTO_QTG {
            get { return DataStore.Model?.AUTO_QTG; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.AUTO_QTG, value)) DataStore.SetData(this, () => DataStore.Model.AUTO_QTG, value); }
        }
        
        
        public int? AZS {
            get { return DataStore.Model?.AZS; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.AZS, value)) DataStore.SetData(this, () => DataStore.Model.AZS, value); }
        }
        
        
        /// <summary>
        /// AZS and AZS_1 are set independently. Writing one neither compares against nor changes
        /// the other, and each skips its SetData call when its own value is unchanged.
        /// </summary>
        public int? AZS_1 {
            get { return DataStore.Model?.AZS_1; }
            set {if(DataStore.Model != null &&  !Equals(DataStore.Model.AZS_1, value)) DataStore.SetData(this, () => DataStore.Model.AZS_1, value); }
        }
        
        #endregion Properties
    }
}
