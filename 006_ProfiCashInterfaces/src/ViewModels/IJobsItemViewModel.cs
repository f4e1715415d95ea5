namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.ViewModels.Base;
    using System;

    /// <summary>
    /// Editable view model for one job record, wrapping IJobs. The MaxLength attributes give the
    /// total digits and the decimal places of each field, so the values must fit those limits when
    /// validated.
    /// </summary>
    public interface IJobsItemViewModel : IBaseItemViewModel<IJobs>
    {
        /// <summary>
        /// Gets or sets the job-id.
        /// </summary>
        /// <value>
        /// The job id.
        /// </value>
        [Required][MaxLength(4, 0)]
        int? JobNr { get; set; }

        /// <summary>
        /// Gets or sets the job.
        /// </summary>
        /// <value>
        /// The job.
        /// </value>
        [MaxLength(35, 0)]
        string Alias { get; set; }

        /// <summary>
        /// Gets or sets the von datum.
        /// </summary>
        /// <value>
        /// The von datum.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? VonDatum { get; set; }

        /// <summary>
        /// Gets or sets the bis datum.
        /// </summary>
        /// <value>
        /// The bis datum.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? BisDatum { get; set; }

        /// <summary>
        /// Gets or sets the sortierung.
        /// </summary>
        /// <value>
        /// The sortierung.
        /// </value>
        [MaxLength(2, 0)]
        int? Sortierung { get; set; }

        /// <summary>
        /// Gets or sets the sort grp.
        /// </summary>
        /// <value>
        /// The sort grp.
        /// </value>
        [MaxLength(1, 0)]
        bool? Sort_Grp { get; set; }

        /// <summary>
        /// Gets or sets the auszug nr.
        /// </summary>
        /// <value>
        /// The auszug nr.
        /// </value>
        [MaxLength(5, 0)]
        int? AuszugNr { get; set; }

        /// <summary>
        /// Gets or sets the auszug jahr.
        /// </summary>
        /// <value>
        /// The auszug jahr.
        /// </value>
        [MaxLength(4, 0)]
        int? AuszugJahr { get; set; }

        /// <summary>
        /// Gets or sets the sum last.
        /// </summary>
        /// <value>
        /// The sum last.
        /// </value>
        [MaxLength(14, 2)]
        decimal? SumLast { get; set; }

        /// <summary>
        /// Gets or sets the sum ueb.
        /// </summary>
        /// <value>
        /// The sum ueb.
        /// </value>
        [MaxLength(14, 2)]
        decimal? SumUeb { get; set; }

        /// <summary>
        /// Gets or sets the anz log.
        /// </summary>
        /// <value>
        /// The anz log.
        /// </value>
        [MaxLength(3, 0)]
        int? AnzLog { get; set; }

        /// <summary>
        /// Gets or sets the WKZ.
        /// </summary>
        /// <value>
        /// The WKZ.
        /// </value>
        [MaxLength(1, 0)]
        string WKZ { get; set; }

        /// <summary>
        /// Gets or sets the tan.
        /// </summary>
        /// <value>
        /// The tan.
        /// </value>
        [MaxLength(6, 0)]
        int? TAN { get; set; }

        /// <summary>
        /// Gets or sets the his nr.
        /// </summary>
        /// <value>
        /// The his nr.
        /// </value>
        [MaxLength(10, 0)]
        long? HisNr { get; set; }

        /// <summary>
        /// Gets or sets the faellig.
        /// </summary>
        /// <value>
        /// The faellig.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? Faellig { get; set; }

        /// <summary>
        /// Gets or sets the DFUE verf.
        /// </summary>
        /// <value>
        /// The DFUE verf.
        /// </value>
        [MaxLength(3, 0)]
        int? DfueVerf { get; set; }

        /// <summary>
        /// Gets or sets the art.
        /// </summary>
        /// <value>
        /// The art.
        /// </value>
        [MaxLength(3, 0)]
        int? Art { get; set; }

        /// <summary>
        /// Gets or sets the ExtArt.
        /// </summary>
        /// <value>
        /// The extern.
        /// </value>
        [MaxLength(2, 0)]
        int? Extern { get; set; }

        /// <summary>
        /// Gets or sets the turnus.
        /// </summary>
        /// <value>
        /// The turnus.
        /// </value>
        [MaxLength(2, 0)]
        string Turnus { get; set; }

        /// <summary>
        /// Gets or sets the DateiName.
        /// </summary>
        /// <value>
        /// The Dateiname.
        /// </value>
        [MaxLength(261, 0)]
        string DateiName { get; set; }

        /// <summary>
        /// Gets or sets the errcode.
        /// </summary>
        /// <value>
        /// The errcode.
        /// </value>
        [MaxLength(4, 0)]
        int? Errcode { get; set; }

        /// <summary>
        /// Gets or sets the Errmeld.
        /// </summary>
        /// <value>
        /// The errmeld.
        /// </value>
        [MaxLength(80, 0)]
        string Errmeld { get; set; }

        /// <summary>
        /// Gets or sets the richtung.
        /// </summary>
        /// <value>
        /// The richtung.
        /// </value>
        [MaxLength(1, 0)]
        string Richtung { get; set; }

        /// <summary>
        /// Gets or sets the L datum.
        /// </summary>
        /// <value>
        /// The L datum.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? LDatum { get; set; }

        /// <summary>
        /// Gets or sets the L zeit.
        /// </summary>
        /// <value>
        /// The L zeit.
        /// </value>
        [MaxLength(4, 0)]
        string LZeit { get; set; }

        /// <summary>
        /// Gets or sets the nicht ok.
        /// </summary>
        /// <value>
        /// The nicht ok.
        /// </value>
        [MaxLength(1, 0)]
        int? Nicht_OK { get; set; }

        /// <summary>
        /// Gets or sets the o datum.
        /// </summary>
        /// <value>
        /// The o datum.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? ODatum { get; set; }

        /// <summary>
        /// Gets or sets the o zeit.
        /// </summary>
        /// <value>
        /// The o zeit.
        /// </value>
        [MaxLength(4, 0)]
        string OZeit { get; set; }

        /// <summary>
        /// Gets or sets the tan nr.
        /// </summary>
        /// <value>
        /// The tan nr.
        /// </value>
        [MaxLength(6, 0)]
        int? TanNr { get; set; }

        /// <summary>
        /// Gets or sets the tan LFD nr.
        /// </summary>
        /// <value>
        /// The tan LFD nr.
        /// </value>
        [MaxLength(6, 0)]
        int? TanLfdNr { get; set; }

        /// <summary>
        /// Gets or sets the flam.
        /// </summary>
        /// <value>
        /// The flam.
        /// </value>
        [MaxLength(1, 0)]
        bool? Flam { get; set; }

        /// <summary>
        /// Gets or sets the ohne EU.
        /// </summary>
        /// <value>
        /// The ohne EU.
        /// </value>
        [MaxLength(1, 0)]
        bool? Ohne_EU { get; set; }

        /// <summary>
        /// Gets or sets the EUSTAT.
        /// </summary>
        /// <value>
        /// The EUSTAT.
        /// </value>
        [MaxLength(1, 0)]
        int? EUSTAT { get; set; }

        /// <summary>
        /// Gets or sets the EU1.
        /// </summary>
        /// <value>
        /// The EU1.
        /// </value>
        [MaxLength(8, 0)]
        string EU1 { get; set; }

        /// <summary>
        /// Gets or sets the EU2.
        /// </summary>
        /// <value>
        /// The EU2.
        /// </value>
        [MaxLength(8, 0)]
        string EU2 { get; set; }

        /// <summary>
        /// Gets or sets the EU3.
        /// </summary>
        /// <value>
        /// The EU3.
        /// </value>
        [MaxLength(8, 0)]
        string EU3 { get; set; }

        /// <summary>
        /// Gets or sets the EUUSER1.
        /// </summary>
        /// <value>
        /// The EUUSER1.
        /// </value>
        [MaxLength(20, 0)]
        string EUUSER1 { get; set; }

        /// <summary>
        /// Gets or sets the EUUSER2.
        /// </summary>
        /// <value>
        /// The EUUSER2.
        /// </value>
        [MaxLength(20, 0)]
        string EUUSER2 { get; set; }

        /// <summary>
        /// Gets or sets the EUUSER3.
        /// </summary>
        /// <value>
        /// The EUUSER3.
        /// </value>
        [MaxLength(20, 0)]
        string EUUSER3 { get; set; }

        /// <summary>
        /// Gets or sets the job jobnr.
        /// </summary>
        /// <value>
        /// The job jobnr.
        /// </value>
        [MaxLength(5, 0)]
        string JOB_JOBNR { get; set; }

        /// <summary>
        /// Gets or sets the chk DTA.
        /// </summary>
        /// <value>
        /// The chk DTA.
        /// </value>
        [MaxLength(5, 0)]
        int? CHK_DTA { get; set; }

        /// <summary>
        /// Gets or sets the chk sel.
        /// </summary>
        /// <value>
        /// The chk sel.
        /// </value>
        [MaxLength(5, 0)]
        int? CHK_SEL { get; set; }

        /// <summary>
        /// Gets or sets the vongrp.
        /// </summary>
        /// <value>
        /// The vongrp.
        /// </value>
        [MaxLength(3, 0)]
        int? VONGRP { get; set; }

        /// <summary>
        /// Gets or sets the bisgrp.
        /// </summary>
        /// <value>
        /// The bisgrp.
        /// </value>
        [MaxLength(3, 0)]
        int? BISGRP { get; set; }

        /// <summary>
        /// Gets or sets the VHU datum.
        /// </summary>
        /// <value>
        /// The VHU datum.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? VHU_DATUM { get; set; }

        /// <summary>
        /// Gets or sets the VHU LFD number.
        /// </summary>
        /// <value>
        /// The VHU LFD number.
        /// </value>
        [MaxLength(3, 0)]
        int? VHU_LFDNR { get; set; }

        /// <summary>
        /// Gets or sets the ohne his.
        /// </summary>
        /// <value>
        /// The ohne his.
        /// </value>
        [MaxLength(1, 0)]
        bool? OhneHis { get; set; }

        /// <summary>
        /// Gets or sets the AUFTR art.
        /// </summary>
        /// <value>
        /// The AUFTR art.
        /// </value>
        [MaxLength(3, 0)]
        string Auftr_Art { get; set; }

        /// <summary>
        /// Gets or sets the bits.
        /// </summary>
        /// <value>
        /// The bits.
        /// </value>
        [MaxLength(1, 0)]
        string Bits { get; set; }

        /// <summary>
        /// Gets or sets the RECORDLEN.
        /// </summary>
        /// <value>
        /// The RECORDLEN.
        /// </value>
        [MaxLength(4, 0)]
        string Recordlen { get; set; }

        /// <summary>
        /// Gets or sets the AUSF datum.
        /// </summary>
        /// <value>
        /// The AUSF datum.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? AusfDatum { get; set; }

        /// <summary>
        /// Gets or sets the bis heute.
        /// </summary>
        /// <value>
        /// The bis heute.
        /// </value>
        [MaxLength(1, 0)]
        bool? BisHeute { get; set; }

        /// <summary>
        /// Gets or sets the Daten Auftragsart.
        /// </summary>
        /// <value>
        /// The Daten Auftragsart.
        /// </value>
        [MaxLength(5, 0)]
        string DA_Details { get; set; }

        /// <summary>
        /// Gets or sets the dat speich.
        /// </summary>
        /// <value>
        /// The dat speich.
        /// </value>
        [MaxLength(1, 0)]
        bool? DatSpeich { get; set; }

        /// <summary>
        /// Gets or sets the ohne torderel.
        /// </summary>
        /// <value>
        /// The ohne torderel.
        /// </value>
        [MaxLength(1, 0)]
        bool? Ohne_Torderel { get; set; }

        /// <summary>
        /// Gets or sets the EU_ok.
        /// </summary>
        /// <value>
        /// The EU_ok.
        /// </value>
        [MaxLength(1, 0)]
        bool? EU_ok { get; set; }

        /// <summary>
        /// Gets or sets the vorlauf.
        /// </summary>
        /// <value>
        /// The vorlauf.
        /// </value>
        [MaxLength(2, 0)]
        int? Vorlauf { get; set; }

        /// <summary>
        /// Gets or sets the vorlauf Monat.
        /// </summary>
        /// <value>
        /// The vorlauf Monat.
        /// </value>
        [MaxLength(4, 0)]
        int? Vorlauf_MM { get; set; }

        /// <summary>
        /// Gets or sets the SEPA Description.
        /// </summary>
        /// <value>
        /// The SEPA Description.
        /// </value>
        [MaxLength(256, 0)]
        string SEPA_Descr { get; set; }

        /// <summary>
        /// Gets or sets the ersteller.
        /// </summary>
        /// <value>
        /// The ersteller.
        /// </value>
        [MaxLength(20, 0)]
        string Ersteller { get; set; }

        /// <summary>
        /// Gets or sets the no_ batch.
        /// </summary>
        /// <value>
        /// The no_ batch.
        /// </value>
        [MaxLength(1, 0)]
        bool? No_Batch { get; set; }

        /// <summary>
        /// Gets or sets the anz vhu.
        /// </summary>
        /// <value>
        /// The anz vhu.
        /// </value>
        [MaxLength(5, 0)]
        int? AnzVHU { get; set; }

        /// <summary>
        /// Gets or sets the CAMT anzahl.
        /// </summary>
        /// <value>
        /// The _Camt anzahl.
        /// </value>
        [MaxLength(5, 0)]
        int? AnzCAMT { get; set; }

        /// <summary>
        /// Gets or sets the iban_ speicherungsart.
        /// </summary>
        /// <value>
        /// The iban_ speicherungsart.
        /// </value>
        [MaxLength(1, 0)]
        string SEPA_Art { get; set; }

        /// <summary>
        /// Gets or sets the alias umb.
        /// </summary>
        /// <value>
        /// The alias umb.
        /// </value>
        [MaxLength(35, 0)]
        string Alias_Umb { get; set; }

        /// <summary>
        /// Gets or sets the ltzt.
        /// </summary>
        /// <value>
        /// The ltzt.
        /// </value>
        [MaxLength(64, 0)]
        string Ltzt { get; set; }

        /// <summary>
        /// Gets or sets the vop.
        /// </summary>
        /// <value>
        /// The vop.
        /// </value>
        [MaxLength(1, 0)]
        int? VoP { get; set; }
    }
}
