/*
 * Presents one request-to-pay request model as an editable item view model, with one property per
 * field of IRequestToPayRequest. Each getter reads from DataStore.Model, which the inherited base
 * class holds. Each setter sends changes through DataStore.SetData and skips the call when no
 * model is loaded or the value is unchanged. A few getters show stored zero or DateTime.MinValue
 * values as null, and two read-only properties turn status codes into tooltip text through helper
 * classes. InitFromModel supplies the model and has to run before the properties return anything
 * but null.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// The attribute ties this class to IRequestToPayRequestItemViewModel, and the class takes its
    /// DataStore from BaseItemViewModel over IRequestToPayRequest.
    /// </summary>
    [IoCRegistration(typeof(IRequestToPayRequestItemViewModel))]
    public class RequestToPayRequestItemViewModel : BaseItemViewModel<IRequestToPayRequest>, IRequestToPayRequestItemViewModel
    {
        /// <summary>
        /// The constructor sets nothing, so every property stays null or a default until
        /// InitFromModel provides a model.
        /// </summary>
        public RequestToPayRequestItemViewModel()
        {
        }

        /// <summary>
        /// LfdNr is the only property in this class marked Required. Its getter returns null while
        /// no model is loaded.
        /// </summary>
        [Required]
        [MaxLength(10, 0)]
        public long? LfdNr
        {
            get => DataStore.Model?.LfdNr;
            set
            {
                // The static Equals compares boxed values, so assigning 5 when the model already
                // holds 5 skips SetData. Assigning anything while Model is null is silently
                // ignored.
                if (DataStore.Model != null && !Equals(DataStore.Model.LfdNr, value))
                    DataStore.SetData(this, () => DataStore.Model.LfdNr, value);
            }
        }

        [MaxLength(35, 0)]
        public string AAlias
        {
            get => DataStore.Model?.AAlias;
            set
            {
                // The outer check keeps the SetData lambda from reading through a null model.
                // String Equals compares contents, so an equal string from another instance causes
                // no write.
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.AAlias, value))
                        DataStore.SetData(this, () => DataStore.Model.AAlias, value);
                }
            }
        }

        [MaxLength(8, 0)]
        public int? ABLZ
        {
            get => DataStore.Model?.ABLZ;
            set
            {
                // A nullable int compares by value, and null differs from 0, so clearing a stored
                // 0 to null still reaches SetData.
                if (DataStore.Model != null && !Equals(DataStore.Model.ABLZ, value))
                    DataStore.SetData(this, () => DataStore.Model.ABLZ, value);
            }
        }

        [MaxLength(10, 0)]
        public long? AKtoNr
        {
            get => DataStore.Model?.AKtoNr;
            set
            {
                // This follows the same pattern as LfdNr: no model or an equal value means nothing
                // is written.
                if (DataStore.Model != null && !Equals(DataStore.Model.AKtoNr, value))
                    DataStore.SetData(this, () => DataStore.Model.AKtoNr, value);
            }
        }

        [MaxLength(35, 0)]
        public string ZAlias
        {
            get => DataStore.Model?.ZAlias;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.ZAlias, value))
                        DataStore.SetData(this, () => DataStore.Model.ZAlias, value);
                }
            }
        }

        [MaxLength(8, 0)]
        public int? ZBLZ
        {
            get => DataStore.Model?.ZBLZ;
            set
            {
                // ZBLZ follows the same guarded write as ABLZ on the A side.
                if (DataStore.Model != null && !Equals(DataStore.Model.ZBLZ, value))
                    DataStore.SetData(this, () => DataStore.Model.ZBLZ, value);
            }
        }

        [MaxLength(10, 0)]
        public long? ZKtoNr
        {
            get => DataStore.Model?.ZKtoNr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZKtoNr, value))
                    DataStore.SetData(this, () => DataStore.Model.ZKtoNr, value);
            }
        }

        [MaxLength(35, 0)]
        public string ZIBAN
        {
            get => DataStore.Model?.ZIBAN;
            set
            {
                // ZIBAN follows the same two-step guard as the other string fields.
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.ZIBAN, value))
                        DataStore.SetData(this, () => DataStore.Model.ZIBAN, value);
                }
            }
        }

        [MaxLength(3, 0)]
        public string WKZ
        {
            get => DataStore.Model?.WKZ;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.WKZ, value))
                        DataStore.SetData(this, () => DataStore.Model.WKZ, value);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so setting 10.00m over a stored 10.0m counts as
        /// unchanged and is not written, even though the trailing zeros differ.
        /// </summary>
        [MaxLength(12, 2)]
        public decimal? Betrag
        {
            get => DataStore.Model?.Betrag;
            set
            {
                // Betrag uses the same guarded write as the other nullable fields.
                if (DataStore.Model != null && !Equals(DataStore.Model.Betrag, value))
                    DataStore.SetData(this, () => DataStore.Model.Betrag, value);
            }
        }

        [MaxLength(32, 0)]
        public string E2E_Ref
        {
            get => DataStore.Model?.E2E_Ref;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.E2E_Ref, value))
                        DataStore.SetData(this, () => DataStore.Model.E2E_Ref, value);
                }
            }
        }

        [MaxLength(35, 0)]
        public string Zweck1
        {
            get => DataStore.Model?.Zweck1;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck1, value))
                        DataStore.SetData(this, () => DataStore.Model.Zweck1, value);
                }
            }
        }

        [MaxLength(35, 0)]
        public string Zweck2
        {
            get => DataStore.Model?.Zweck2;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck2, value))
                        DataStore.SetData(this, () => DataStore.Model.Zweck2, value);
                }
            }
        }

        [MaxLength(35, 0)]
        public string Zweck3
        {
            get => DataStore.Model?.Zweck3;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck3, value))
                        DataStore.SetData(this, () => DataStore.Model.Zweck3, value);
                }
            }
        }

        [MaxLength(35, 0)]
        public string Zweck4
        {
            get => DataStore.Model?.Zweck4;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck4, value))
                        DataStore.SetData(this, () => DataStore.Model.Zweck4, value);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares only ticks and ignores Kind. A value that differs from the
        /// stored date only in Kind is therefore treated as unchanged.
        /// </summary>
        [MaxLength(8, 0)]
        public DateTime? Abldat
        {
            get => DataStore.Model?.Abldat;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Abldat, value))
                        DataStore.SetData(this, () => DataStore.Model.Abldat, value);
                }
            }
        }

        [MaxLength(8, 0)]
        public DateTime? Zahldat
        {
            get => DataStore.Model?.Zahldat;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zahldat, value))
                        DataStore.SetData(this, () => DataStore.Model.Zahldat, value);
                }
            }
        }

        [MaxLength(35, 0)]
        public string BelegName
        {
            get => DataStore.Model?.BelegName;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BelegName, value))
                        DataStore.SetData(this, () => DataStore.Model.BelegName, value);
                }
            }
        }

        [MaxLength(260, 0)]
        public string BelegPath
        {
            get => DataStore.Model?.BelegPath;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BelegPath, value))
                        DataStore.SetData(this, () => DataStore.Model.BelegPath, value);
                }
            }
        }

        /// <summary>
        /// This is a three-state flag: null, false and true are all distinct, so moving from null
        /// to false is a real change and is written.
        /// </summary>
        [MaxLength(1, 0)]
        public bool? AnfBeleg
        {
            get => DataStore.Model?.AnfBeleg;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.AnfBeleg, value))
                    DataStore.SetData(this, () => DataStore.Model.AnfBeleg, value);
            }
        }

        [MaxLength(1, 0)]
        public bool? AendBetr
        {
            get => DataStore.Model?.AendBetr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.AendBetr, value))
                    DataStore.SetData(this, () => DataStore.Model.AendBetr, value);
            }
        }

        [MaxLength(1, 0)]
        public bool? AendDatum
        {
            get => DataStore.Model?.AendDatum;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.AendDatum, value))
                    DataStore.SetData(this, () => DataStore.Model.AendDatum, value);
            }
        }

        [MaxLength(15, 0)]
        public string Zahlart
        {
            get => DataStore.Model?.Zahlart;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zahlart, value))
                        DataStore.SetData(this, () => DataStore.Model.Zahlart, value);
                }
            }
        }

        [MaxLength(50, 0)]
        public string Status
        {
            get => DataStore.Model?.Status;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Status, value))
                        DataStore.SetData(this, () => DataStore.Model.Status, value);
                }
            }
        }

        [MaxLength(4, 0)]
        public int? JobNr
        {
            // A stored JobNr of 0 is shown as null. The setter, though, compares against the raw
            // stored value, so assigning null while the model holds 0 is seen as a change and goes
            // to SetData.
            get => DataStore.Model?.JobNr == 0 ? null : DataStore.Model?.JobNr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.JobNr, value))
                    DataStore.SetData(this, () => DataStore.Model.JobNr, value);
            }
        }

        [MaxLength(10, 0)]
        public long? OrderNr
        {
            // OrderNr uses the same zero-to-null display as JobNr. The setter compares the raw
            // stored value, not the displayed one.
            get => DataStore.Model?.OrderNr == 0 ? null : DataStore.Model?.OrderNr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.OrderNr, value))
                    DataStore.SetData(this, () => DataStore.Model.OrderNr, value);
            }
        }

        //ISO20022 Felder

        [MaxLength(35, 0)]
        public string AIBAN
        {
            // This getter and the other getters from here through RspStatus read DataStore.Model
            // without a null check, so they need a loaded model. Their setters still skip the
            // write when no model is present.
            get => DataStore.Model.AIBAN;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.AIBAN, value))
                    DataStore.SetData(this, () => DataStore.Model.AIBAN, value);
            }
        }

        [MaxLength(11, 0)]
        public string ABIC
        {
            get => DataStore.Model.ABIC;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ABIC, value))
                    DataStore.SetData(this, () => DataStore.Model.ABIC, value);
            }
        }

        [MaxLength(11, 0)]
        public string ZBIC
        {
            get => DataStore.Model.ZBIC;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZBIC, value))
                    DataStore.SetData(this, () => DataStore.Model.ZBIC, value);
            }
        }

        [MaxLength(35, 0)]
        public string ZName
        {
            get => DataStore.Model.ZName;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZName, value))
                    DataStore.SetData(this, () => DataStore.Model.ZName, value);
            }
        }

        [MaxLength(35, 0)]
        public string ZOrgId
        {
            get => DataStore.Model.ZOrgId;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZOrgId, value))
                    DataStore.SetData(this, () => DataStore.Model.ZOrgId, value);
            }
        }

        [MaxLength(35, 0)]
        public string OriMsgId
        {
            get => DataStore.Model.OriMsgId;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.OriMsgId, value))
                    DataStore.SetData(this, () => DataStore.Model.OriMsgId, value);
            }
        }

        [MaxLength(35, 0)]
        public string OriPmtInf
        {
            get => DataStore.Model.OriPmtInf;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.OriPmtInf, value))
                    DataStore.SetData(this, () => DataStore.Model.OriPmtInf, value);
            }
        }

        /// <summary>
        /// CrtDtTm is a non-nullable DateTime, so it cannot be cleared to null. Equals boxes both
        /// values and compares their ticks.
        /// </summary>
        public DateTime CrtDtTm
        {
            get => DataStore.Model.CrtDtTm;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.CrtDtTm, value))
                    DataStore.SetData(this, () => DataStore.Model.CrtDtTm, value);
            }
        }

        /// <summary>
        /// RcvDtTm behaves like CrtDtTm: it needs a model to read and skips equal values on write.
        /// </summary>
        public DateTime RcvDtTm
        {
            get => DataStore.Model.RcvDtTm;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.RcvDtTm, value))
                    DataStore.SetData(this, () => DataStore.Model.RcvDtTm, value);
            }
        }

        [MaxLength(12, 0)]
        public string RspStatus
        {
            // RspStatus feeds RspStatusToolTip, so reading that tooltip also needs a loaded model.
            get => DataStore.Model.RspStatus;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.RspStatus, value))
                    DataStore.SetData(this, () => DataStore.Model.RspStatus, value);
            }
        }

        [MaxLength(12, 2)]
        public decimal? RspBetrag
        {
            // A stored response amount of 0 appears as null, and so does a missing model. For
            // example, a RspBetrag of 0m displays empty while 12.50m passes through unchanged.
            get => DataStore.Model?.RspBetrag == 0 ? null : DataStore.Model?.RspBetrag;
            set
            {
                // The setter compares against the raw model value, so assigning 0 over a stored
                // null counts as a change.
                if (DataStore.Model != null && !Equals(DataStore.Model?.RspBetrag, value))
                    DataStore.SetData(this, () => DataStore.Model.RspBetrag, value);
            }
        }

        [MaxLength(8, 0)]
        public DateTime? RspZahlDat
        {
            // DateTime.MinValue is treated as "no response date" and shown as null. Any other
            // stored date, or a null from a missing model, passes through as it is.
            get => DataStore.Model?.RspZahlDat == DateTime.MinValue ? null : DataStore.Model?.RspZahlDat;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.RspZahlDat, value))
                        DataStore.SetData(this, () => DataStore.Model.RspZahlDat, value);
                }
            }
        }

        /// <summary>
        /// StatusToolTip is computed on each read from the current Status, which may be null, and
        /// is passed to RequestToPayRequestStatusHelper unchanged.
        /// </summary>
        public string StatusToolTip => RequestToPayRequestStatusHelper.RequestToPayStatusToText(Status);

        /// <summary>
        /// A null or empty RspStatus gives a fixed German text saying the request has not yet been
        /// answered. Any other code goes to RequestToPayStatusHelper, a different helper from the
        /// one StatusToolTip uses.
        /// </summary>
        public string RspStatusToolTip =>
            string.IsNullOrEmpty(RspStatus) ? "Die Zahlungsanforderung wurde noch nicht beantwortet" : RequestToPayStatusHelper.RequestToPayStatusReasonToText(RspStatus);

        /// <summary>
        /// The base class takes the model first, so the properties can read it before the handler
        /// is attached.
        /// </summary>
        public override void InitFromModel(IRequestToPayRequest model)
        {
            base.InitFromModel(model);

            // Each call adds one more subscription, because += does not check for an existing
            // handler. Calling InitFromModel twice therefore attaches OnPropertyChanged twice.
            PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
        }

        /// <summary>
        /// Model returns the same object the property getters read, or null before InitFromModel
        /// has run.
        /// </summary>
        public IRequestToPayRequest Model => DataStore.Model;
    }
}
