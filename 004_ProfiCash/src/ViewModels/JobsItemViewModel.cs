/*
 * Exposes each field of an IJobs model as a nullable property of a view model, so that one job
 * record can be read and edited through DataStore. Every getter reads DataStore.Model through a
 * null-conditional access and so yields null while no model is attached. Every setter does nothing
 * without a model. Otherwise it compares the incoming value with the stored one using the
 * two-argument Equals, and only when they differ hands the change to DataStore.SetData, together
 * with this instance and a lambda over the model member. The class holds no state of its own; all
 * of it lives in the model behind DataStore.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// DataStore comes from BaseItemViewModel&lt;IJobs&gt;. Every accessor below dereferences
    /// DataStore without a null check, so DataStore itself must exist before any property is
    /// touched, or a NullReferenceException follows. Only Model is allowed to be null.
    /// </summary>
    public class JobsItemViewModel : BaseItemViewModel<IJobs>, IJobsItemViewModel
    {
        #region Konstruktor
        /// <summary>
        /// Takes no arguments and attaches no model. Right after construction every getter returns
        /// null and every setter is ignored until a model is present in DataStore.
        /// </summary>
        public JobsItemViewModel() { }
        #endregion

        #region Eigenschaften

        #region JobNr
        public int? JobNr
        {
            get
            {
                // The ?. lifts the result to int?, so a missing model and a stored null both read
                // as null. A caller cannot tell the two cases apart through this property.
                return (DataStore.Model?.JobNr);
            }
            set
            {
                // Both conditions sit in one && so that the model is checked before its member is
                // read. Equals boxes both operands: two nulls compare equal, null against 5 does
                // not, and 5 against 5 does. Assigning the current number again therefore never
                // reaches SetData.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.JobNr, value)))
                {
                    // SetData receives this view model, a lambda that reads the target member, and
                    // the new value. What is written and what is raised afterwards is decided
                    // inside SetData, not in this class.
                    DataStore.SetData(this, () => DataStore.Model.JobNr, value);
                }
            }
        }
        #endregion

        #region Alias
        public string Alias
        {
            get
            {
                return (DataStore.Model?.Alias);
            }
            set
            {
                // This is the nested form of the guard that JobNr writes as one && condition. A
                // write while no model is attached is dropped silently, with no exception and no
                // SetData call.
                if (DataStore.Model != null)
                {
                    // For strings, Equals compares content ordinally and case-sensitively.
                    // Changing abc to ABC is passed on, while assigning an equal string built
                    // elsewhere is not. Inside the outer check the model is non-null, so the ?.
                    // always reaches the member.
                    if (!Equals(DataStore.Model?.Alias, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Alias, value);
                    }
                }
            }
        }
        #endregion

        #region VonDatum
        public DateTime? VonDatum
        {
            get
            {
                return (DataStore.Model?.VonDatum);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // DateTime.Equals compares ticks only. A value that differs from the stored
                    // one solely in its Kind counts as equal and is not written, so the stored
                    // Kind stays as it was.
                    if (!Equals(DataStore.Model?.VonDatum, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.VonDatum, value);
                    }
                }
            }
        }
        #endregion

        #region BisDatum
        public DateTime? BisDatum
        {
            get
            {
                // No ordering against VonDatum is enforced here. A BisDatum earlier than VonDatum
                // passes the check and reaches SetData unchanged.
                return (DataStore.Model?.BisDatum);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BisDatum, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BisDatum, value);
                    }
                }
            }
        }
        #endregion

        #region Sortierung
        public int? Sortierung
        {
            get
            {
                return (DataStore.Model?.Sortierung);
            }
            set
            {
                // Any int value, including zero and negatives, is accepted. The only filter is
                // inequality with the value currently stored in the model.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Sortierung, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Sortierung, value);
                }
            }
        }
        #endregion

        #region Sort_Grp
        public bool? Sort_Grp
        {
            get
            {
                return (DataStore.Model?.Sort_Grp);
            }
            set
            {
                // bool? has three states. Writing false over a stored null is a change and reaches
                // SetData, while writing null over null, or true over true, is skipped.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Sort_Grp, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Sort_Grp, value);
                }
            }
        }
        #endregion

        #region AuszugNr
        public int? AuszugNr
        {
            get
            {
                return (DataStore.Model?.AuszugNr);
            }
            set
            {
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.AuszugNr, value)))
                {
                    // AuszugNr and AuszugJahr are set independently. Changing one never touches
                    // the other, so a caller updating both causes two separate SetData calls.
                    DataStore.SetData(this, () => DataStore.Model.AuszugNr, value);
                }
            }
        }
        #endregion

        #region AuszugJahr
        public int? AuszugJahr
        {
            get
            {
                // No range check applies. Whatever int the model holds, including zero, is
                // returned unchanged, and null comes back when no model is attached.
                return (DataStore.Model?.AuszugJahr);
            }
            set
            {
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.AuszugJahr, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.AuszugJahr, value);
                }
            }
        }
        #endregion

        #region SumLast
        public decimal? SumLast
        {
            get
            {
                return (DataStore.Model?.SumLast);
            }
            set
            {
                // decimal.Equals compares numeric value, not scale. With 10.5m stored, assigning
                // 10.50m counts as equal, so SetData is not called and the stored scale stays as
                // it was.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.SumLast, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.SumLast, value);
                }
            }
        }
        #endregion

        #region SumUeb
        public decimal? SumUeb
        {
            get
            {
                return (DataStore.Model?.SumUeb);
            }
            set
            {
                // A null amount is a different state from 0m. Writing 0m over a stored null passes
                // the check and reaches SetData, and writing null over 0m does as well.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.SumUeb, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.SumUeb, value);
                }
            }
        }
        #endregion

        #region AnzLog
        public int? AnzLog
        {
            get
            {
                return (DataStore.Model?.AnzLog);
            }
            set
            {
                // Boxing an int? that has a value yields a boxed int, so Equals compares the two
                // numbers; only when both sides are null does it short-circuit to equal.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.AnzLog, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.AnzLog, value);
                }
            }
        }
        #endregion

        #region WKZ
        public string WKZ
        {
            get
            {
                return (DataStore.Model?.WKZ);
            }
            set
            {
                // Reads of WKZ keep working without a model because they return null. Writes,
                // however, need a model, and this check is what turns a write without one into a
                // no-op.
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.WKZ, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.WKZ, value);
                    }
                }
            }
        }
        #endregion

        #region TAN
        public int? TAN
        {
            get
            {
                return (DataStore.Model?.TAN);
            }
            set
            {
                // The && short-circuits, so DataStore.Model.TAN is read only after the model is
                // known to exist. Reversing the two operands would throw on a null model instead
                // of skipping the write.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.TAN, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.TAN, value);
                }
            }
        }
        #endregion

        #region HisNr
        public long? HisNr
        {
            get
            {
                // HisNr is the one long? property in the class. Values beyond the int range pass
                // through reads and writes unchanged, and Equals compares them as boxed long.
                return (DataStore.Model?.HisNr);
            }
            set
            {
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.HisNr, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.HisNr, value);
                }
            }
        }
        #endregion

        #region Faellig
        public DateTime? Faellig
        {
            get
            {
                return (DataStore.Model?.Faellig);
            }
            set
            {
                // Assigning null clears a stored date through SetData when one is present.
                // Assigning null over null is skipped, because Equals treats two nulls as equal.
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Faellig, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Faellig, value);
                    }
                }
            }
        }
        #endregion

        #region DfueVerf
        public int? DfueVerf
        {
            get
            {
                return (DataStore.Model?.DfueVerf);
            }
            set
            {
                // The value is forwarded as given. This class does no mapping, validation or range
                // check on DfueVerf before calling SetData.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.DfueVerf, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.DfueVerf, value);
                }
            }
        }
        #endregion

        #region Art
        public int? Art
        {
            get
            {
                return (DataStore.Model?.Art);
            }
            set
            {
                // If SetData stores the value on the model, a second identical write of Art is
                // skipped, because the comparison then sees the value already stored.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Art, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Art, value);
                }
            }
        }
        #endregion

        #region Extern
        public int? Extern
        {
            get
            {
                return (DataStore.Model?.Extern);
            }
            set
            {
                // The comparison reads the model's current Extern on every call. A value changed
                // directly on the model, bypassing this setter, is what the next write is compared
                // against.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Extern, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Extern, value);
                }
            }
        }
        #endregion

        #region Turnus
        public string Turnus
        {
            get
            {
                return (DataStore.Model?.Turnus);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // String equality is by content, not by reference. A freshly built string
                    // equal to the stored Turnus is skipped just like the same instance would be.
                    if (!Equals(DataStore.Model?.Turnus, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Turnus, value);
                    }
                }
            }
        }
        #endregion

        #region DateiName
        public string DateiName
        {
            get
            {
                return (DataStore.Model?.DateiName);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // No trimming or path handling happens here. Leading or trailing spaces make a
                    // different string and therefore trigger SetData.
                    if (!Equals(DataStore.Model?.DateiName, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.DateiName, value);
                    }
                }
            }
        }
        #endregion

        #region Errcode
        public int? Errcode
        {
            get
            {
                return (DataStore.Model?.Errcode);
            }
            set
            {
                // Errcode and Errmeld are separate properties with separate guards. Setting one
                // leaves the other untouched, so nothing here keeps a code and its message in
                // step.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Errcode, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Errcode, value);
                }
            }
        }
        #endregion

        #region Errmeld
        public string Errmeld
        {
            get
            {
                // Returns null both when no model is attached and when the model holds no message,
                // so a null result does not show which of the two applies.
                return (DataStore.Model?.Errmeld);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Errmeld, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Errmeld, value);
                    }
                }
            }
        }
        #endregion

        #region Richtung
        public string Richtung
        {
            get
            {
                return (DataStore.Model?.Richtung);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Letter case matters in the comparison. A value that differs from the stored
                    // Richtung only in case is treated as a change and forwarded.
                    if (!Equals(DataStore.Model?.Richtung, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Richtung, value);
                    }
                }
            }
        }
        #endregion

        #region LDatum
        public DateTime? LDatum
        {
            get
            {
                return (DataStore.Model?.LDatum);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // LDatum is a DateTime? while LZeit is a string. The two are compared and
                    // written separately, and nothing in this class keeps them consistent with
                    // each other.
                    if (!Equals(DataStore.Model?.LDatum, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.LDatum, value);
                    }
                }
            }
        }
        #endregion

        #region LZeit
        public string LZeit
        {
            get
            {
                return (DataStore.Model?.LZeit);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.LZeit, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.LZeit, value);
                    }
                }
            }
        }
        #endregion

        #region Nicht_OK
        public int? Nicht_OK
        {
            get
            {
                return (DataStore.Model?.Nicht_OK);
            }
            set
            {
                // Nicht_OK is an int?, not a bool?. Any number is accepted, and the comparison is
                // by numeric value.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Nicht_OK, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Nicht_OK, value);
                }
            }
        }
        #endregion

        #region ODatum
        /// <summary>
        /// ODatum and OZeit form the same date and string pair as LDatum and LZeit and follow the
        /// same independent write rules.
        /// </summary>
        public DateTime? ODatum
        {
            get
            {
                return (DataStore.Model?.ODatum);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.ODatum, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.ODatum, value);
                    }
                }
            }
        }
        #endregion

        #region OZeit
        public string OZeit
        {
            get
            {
                return (DataStore.Model?.OZeit);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.OZeit, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.OZeit, value);
                    }
                }
            }
        }
        #endregion

        #region TanNr
        public int? TanNr
        {
            get
            {
                return (DataStore.Model?.TanNr);
            }
            set
            {
                // TanNr, TanLfdNr and TAN are three separate int? members as far as this class
                // goes. None of them is checked against another before a write.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.TanNr, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.TanNr, value);
                }
            }
        }
        #endregion

        #region TanLfdNr
        public int? TanLfdNr
        {
            get
            {
                return (DataStore.Model?.TanLfdNr);
            }
            set
            {
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.TanLfdNr, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.TanLfdNr, value);
                }
            }
        }
        #endregion

        #region Flam
        public bool? Flam
        {
            get
            {
                return (DataStore.Model?.Flam);
            }
            set
            {
                // Only the model's current Flam is consulted. null, false and true are three
                // distinct values here, so moving between any two of them reaches SetData.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Flam, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Flam, value);
                }
            }
        }
        #endregion

        #region Ohne_EU
        /// <summary>
        /// Ohne_EU and EU_ok are separate bool? members. No rule in this class keeps them
        /// consistent with each other when one of them changes.
        /// </summary>
        public bool? Ohne_EU
        {
            get
            {
                return (DataStore.Model?.Ohne_EU);
            }
            set
            {
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Ohne_EU, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ohne_EU, value);
                }
            }
        }
        #endregion

        #region EUSTAT
        public int? EUSTAT
        {
            get
            {
                return (DataStore.Model?.EUSTAT);
            }
            set
            {
                // Any int, or null, is forwarded when it differs from the stored EUSTAT. Nothing
                // here maps or restricts the values.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.EUSTAT, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.EUSTAT, value);
                }
            }
        }
        #endregion

        #region EU1
        /// <summary>
        /// EU1, EU2 and EU3 follow the same string pattern. Each has its own model member and its
        /// own SetData call, so writing one never changes another.
        /// </summary>
        public string EU1
        {
            get
            {
                return (DataStore.Model?.EU1);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EU1, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EU1, value);
                    }
                }
            }
        }
        #endregion

        #region EU2
        public string EU2
        {
            get
            {
                return (DataStore.Model?.EU2);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EU2, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EU2, value);
                    }
                }
            }
        }
        #endregion

        #region EU3
        public string EU3
        {
            get
            {
                return (DataStore.Model?.EU3);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EU3, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EU3, value);
                    }
                }
            }
        }
        #endregion

        #region EUUSER1
        /// <summary>
        /// EUUSER1 to EUUSER3 are three independent strings. Each is compared case-sensitively
        /// against its own stored value before SetData is called.
        /// </summary>
        public string EUUSER1
        {
            get
            {
                return (DataStore.Model?.EUUSER1);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EUUSER1, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EUUSER1, value);
                    }
                }
            }
        }
        #endregion

        #region EUUSER2
        public string EUUSER2
        {
            get
            {
                return (DataStore.Model?.EUUSER2);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EUUSER2, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EUUSER2, value);
                    }
                }
            }
        }
        #endregion

        #region EUUSER3
        public string EUUSER3
        {
            get
            {
                return (DataStore.Model?.EUUSER3);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EUUSER3, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EUUSER3, value);
                    }
                }
            }
        }
        #endregion

        #region JOB_JOBNR
        /// <summary>
        /// JOB_JOBNR is a string, while JobNr is an int?. The class does not convert between them
        /// or keep them in step.
        /// </summary>
        public string JOB_JOBNR
        {
            get
            {
                return (DataStore.Model?.JOB_JOBNR);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.JOB_JOBNR, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.JOB_JOBNR, value);
                    }
                }
            }
        }
        #endregion

        #region CHK_DTA
        public int? CHK_DTA
        {
            get
            {
                return (DataStore.Model?.CHK_DTA);
            }
            set
            {
                // CHK_DTA and CHK_SEL are separate int? values with no shared check. Setting one
                // leaves the other as it was.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.CHK_DTA, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.CHK_DTA, value);
                }
            }
        }
        #endregion

        #region CHK_SEL
        public int? CHK_SEL
        {
            get
            {
                return (DataStore.Model?.CHK_SEL);
            }
            set
            {
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.CHK_SEL, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.CHK_SEL, value);
                }
            }
        }
        #endregion

        #region VONGRP
        /// <summary>
        /// As with VonDatum and BisDatum, VONGRP is not checked against BISGRP. A start above the
        /// end is forwarded without complaint.
        /// </summary>
        public int? VONGRP
        {
            get
            {
                return (DataStore.Model?.VONGRP);
            }
            set
            {
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.VONGRP, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.VONGRP, value);
                }
            }
        }
        #endregion

        #region BISGRP
        public int? BISGRP
        {
            get
            {
                return (DataStore.Model?.BISGRP);
            }
            set
            {
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.BISGRP, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.BISGRP, value);
                }
            }
        }
        #endregion

        #region VHU_DATUM
        public DateTime? VHU_DATUM
        {
            get
            {
                return (DataStore.Model?.VHU_DATUM);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // VHU_DATUM is compared by ticks, like the other DateTime? properties. A value
                    // differing only in Kind counts as unchanged and is not written.
                    if (!Equals(DataStore.Model?.VHU_DATUM, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.VHU_DATUM, value);
                    }
                }
            }
        }
        #endregion

        #region VHU_LFDNR
        public int? VHU_LFDNR
        {
            get
            {
                return (DataStore.Model?.VHU_LFDNR);
            }
            set
            {
                // VHU_LFDNR is written independently of VHU_DATUM. A caller changing both causes
                // two SetData calls, one per property.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.VHU_LFDNR, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.VHU_LFDNR, value);
                }
            }
        }
        #endregion

        #region OhneHis
        public bool? OhneHis
        {
            get
            {
                return (DataStore.Model?.OhneHis);
            }
            set
            {
                // Writing null over a stored true or false is a change and reaches SetData. Only
                // identical states, including null over null, are skipped.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.OhneHis, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.OhneHis, value);
                }
            }
        }
        #endregion

        #region Auftr_Art
        public string Auftr_Art
        {
            get
            {
                return (DataStore.Model?.Auftr_Art);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Auftr_Art is kept as free text. Any string is compared and forwarded, and a
                    // value differing only in case counts as a change.
                    if (!Equals(DataStore.Model?.Auftr_Art, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Auftr_Art, value);
                    }
                }
            }
        }
        #endregion

        #region Bits
        public string Bits
        {
            get
            {
                return (DataStore.Model?.Bits);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Bits is held as a string, and its content is not parsed here. Any text is
                    // compared ordinally and forwarded as it is.
                    if (!Equals(DataStore.Model?.Bits, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Bits, value);
                    }
                }
            }
        }
        #endregion

        #region Recordlen
        /// <summary>
        /// Recordlen is a string, not a number. For example, 080 and 80 compare unequal, so
        /// switching between them reaches SetData.
        /// </summary>
        public string Recordlen
        {
            get
            {
                return (DataStore.Model?.Recordlen);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Recordlen, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Recordlen, value);
                    }
                }
            }
        }
        #endregion

        #region AusfDatum
        public DateTime? AusfDatum
        {
            get
            {
                return (DataStore.Model?.AusfDatum);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // A null AusfDatum is a state of its own. Assigning any date over null, or
                    // null over a date, counts as a change.
                    if (!Equals(DataStore.Model?.AusfDatum, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.AusfDatum, value);
                    }
                }
            }
        }
        #endregion

        #region BisHeute
        public bool? BisHeute
        {
            get
            {
                return (DataStore.Model?.BisHeute);
            }
            set
            {
                // BisHeute is stored independently of BisDatum. Setting it has no effect on the
                // date, and the date has none on it.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.BisHeute, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.BisHeute, value);
                }
            }
        }
        #endregion

        #region DA_Details
        public string DA_Details
        {
            get
            {
                return (DataStore.Model?.DA_Details);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // DA_Details is forwarded as given. Long or multi-line text is compared by
                    // content like any other string.
                    if (!Equals(DataStore.Model?.DA_Details, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.DA_Details, value);
                    }
                }
            }
        }
        #endregion

        #region DatSpeich
        public bool? DatSpeich
        {
            get
            {
                return (DataStore.Model?.DatSpeich);
            }
            set
            {
                // The check reads the model's stored DatSpeich each time, so a write equal to the
                // current state never reaches SetData.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.DatSpeich, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.DatSpeich, value);
                }
            }
        }
        #endregion

        #region Ohne_Torderel
        public bool? Ohne_Torderel
        {
            get
            {
                return (DataStore.Model?.Ohne_Torderel);
            }
            set
            {
                // Ohne_Torderel uses the same three-state comparison as the other bool?
                // properties. false over null counts as a change.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Ohne_Torderel, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ohne_Torderel, value);
                }
            }
        }
        #endregion

        #region EU_ok
        public bool? EU_ok
        {
            get
            {
                return (DataStore.Model?.EU_ok);
            }
            set
            {
                // Only EU_ok itself is compared here. EUSTAT, Ohne_EU and the EU text fields are
                // not consulted or updated alongside it.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.EU_ok, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.EU_ok, value);
                }
            }
        }
        #endregion

        #region Vorlauf
        public int? Vorlauf
        {
            get
            {
                return (DataStore.Model?.Vorlauf);
            }
            set
            {
                // Vorlauf and Vorlauf_MM are separate int? members written independently. Setting
                // one never adjusts the other.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Vorlauf, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Vorlauf, value);
                }
            }
        }
        #endregion

        #region Vorlauf_MM
        public int? Vorlauf_MM
        {
            get
            {
                return (DataStore.Model?.Vorlauf_MM);
            }
            set
            {
                // Zero and negative values pass the check like any other int. Only equality with
                // the stored Vorlauf_MM suppresses the write.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.Vorlauf_MM, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.Vorlauf_MM, value);
                }
            }
        }
        #endregion

        #region SEPA_Descr
        public string SEPA_Descr
        {
            get
            {
                return (DataStore.Model?.SEPA_Descr);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // SEPA_Descr is compared case-sensitively, so a description that differs only
                    // in letter case is written through SetData.
                    if (!Equals(DataStore.Model?.SEPA_Descr, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.SEPA_Descr, value);
                    }
                }
            }
        }
        #endregion

        #region Ersteller
        public string Ersteller
        {
            get
            {
                return (DataStore.Model?.Ersteller);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // The setter does not fill in or check Ersteller itself. Whatever text the
                    // caller assigns is what reaches SetData.
                    if (!Equals(DataStore.Model?.Ersteller, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Ersteller, value);
                    }
                }
            }
        }
        #endregion

        #region No_Batch
        public bool? No_Batch
        {
            get
            {
                return (DataStore.Model?.No_Batch);
            }
            set
            {
                // With no model attached, the write is dropped and the getter keeps returning
                // null, whatever value was assigned.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.No_Batch, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.No_Batch, value);
                }
            }
        }
        #endregion

        #region AnzVHU
        public int? AnzVHU
        {
            get
            {
                return (DataStore.Model?.AnzVHU);
            }
            set
            {
                // There is no lower bound. A negative count passes through like any other int when
                // it differs from the stored value.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.AnzVHU, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.AnzVHU, value);
                }
            }
        }
        #endregion

        #region AnzCAMT
        public int? AnzCAMT
        {
            get
            {
                return (DataStore.Model?.AnzCAMT);
            }
            set
            {
                // AnzCAMT is independent of AnzVHU and AnzLog. Each count is compared and
                // forwarded on its own.
                if ((DataStore.Model != null) && (!Equals(DataStore.Model.AnzCAMT, value)))
                {
                    DataStore.SetData(this, () => DataStore.Model.AnzCAMT, value);
                }
            }
        }
        #endregion

        #region SEPA_Art
        public string SEPA_Art
        {
            get
            {
                return (DataStore.Model?.SEPA_Art);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // SEPA_Art and Auftr_Art are separate strings. Nothing here derives one from
                    // the other.
                    if (!Equals(DataStore.Model?.SEPA_Art, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.SEPA_Art, value);
                    }
                }
            }
        }
        #endregion

        #region Alias_Umb
        public string Alias_Umb
        {
            get
            {
                return (DataStore.Model?.Alias_Umb);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Alias_Umb is stored separately from Alias. Writing one leaves the other as
                    // it was.
                    if (!Equals(DataStore.Model?.Alias_Umb, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Alias_Umb, value);
                    }
                }
            }
        }
        #endregion

        #region Ltzt
        public string Ltzt
        {
            get
            {
                return (DataStore.Model?.Ltzt);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Ltzt follows the string pattern: the write is dropped without a model and
                    // skipped when the content is equal.
                    if (!Equals(DataStore.Model?.Ltzt, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Ltzt, value);
                    }
                }
            }
        }
        #endregion

        #region VoP
        public int? VoP
        {
            get
            {
                return (DataStore.Model?.VoP);
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // VoP is the one int? property written with the nested guard used by the
                    // string and date properties. It behaves the same as the combined && form used
                    // by the other int? properties.
                    if (!Equals(DataStore.Model?.VoP, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.VoP, value);
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
