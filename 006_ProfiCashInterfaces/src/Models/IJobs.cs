/*
 * Declares the cloneable record for one job, keyed by an integer JobNr and carrying a date range,
 * sums, counters, status and error fields, plus many flags and codes. Every member is a plain
 * read-write property, so no ordering, range or consistency between fields is enforced at this
 * level. A VonDatum later than BisDatum, for example, is not rejected here.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IJobs : IModel, ICloneable
  {
    int JobNr { get; set; }

    string Alias { get; set; }

    DateTime VonDatum { get; set; }

    DateTime BisDatum { get; set; }

    int Sortierung { get; set; }

    bool Sort_Grp { get; set; }

    int AuszugNr { get; set; }

    int AuszugJahr { get; set; }

    /// <summary>
    /// The sums are decimal, so they keep exact base-10 values.
    /// </summary>
    decimal SumLast { get; set; }

    decimal SumUeb { get; set; }

    int AnzLog { get; set; }

    string WKZ { get; set; }

    int TAN { get; set; }

    long HisNr { get; set; }

    DateTime Faellig { get; set; }

    int DfueVerf { get; set; }

    int Art { get; set; }

    int Extern { get; set; }

    string Turnus { get; set; }

    string DateiName { get; set; }

    /// <summary>
    /// Errcode and Errmeld are independent properties, and an implementation may set one without
    /// the other.
    /// </summary>
    int Errcode { get; set; }

    string Errmeld { get; set; }

    string Richtung { get; set; }

    /// <summary>
    /// Dates are DateTime while the matching times LZeit and OZeit are strings, so combining a date
    /// and its time needs parsing.
    /// </summary>
    DateTime LDatum { get; set; }

    string LZeit { get; set; }

    int Nicht_OK { get; set; }

    DateTime ODatum { get; set; }

    string OZeit { get; set; }

    int TanNr { get; set; }

    int TanLfdNr { get; set; }

    bool Flam { get; set; }

    bool Ohne_EU { get; set; }

    int EUSTAT { get; set; }

    string EU1 { get; set; }

    string EU2 { get; set; }

    string EU3 { get; set; }

    string EUUSER1 { get; set; }

    string EUUSER2 { get; set; }

    string EUUSER3 { get; set; }

    /// <summary>
    /// JOB_JOBNR is a string while JobNr is an int, and nothing keeps the two in step.
    /// </summary>
    string JOB_JOBNR { get; set; }

    int CHK_DTA { get; set; }

    int CHK_SEL { get; set; }

    int VONGRP { get; set; }

    int BISGRP { get; set; }

    DateTime VHU_DATUM { get; set; }

    int VHU_LFDNR { get; set; }

    bool OhneHis { get; set; }

    string Auftr_Art { get; set; }

    string Bits { get; set; }

    /// <summary>
    /// Recordlen is stored as a string, not a number.
    /// </summary>
    string Recordlen { get; set; }

    DateTime AusfDatum { get; set; }

    bool BisHeute { get; set; }

    string DA_Details { get; set; }

    bool DatSpeich { get; set; }

    bool Ohne_Torderel { get; set; }

    bool EU_ok { get; set; }
    
    int Vorlauf { get; set; }
    
    int Vorlauf_MM { get; set; }
    
    string SEPA_Descr { get; set; }

    string Ersteller { get; set; }
    
    bool No_Batch { get; set; }
    
    int AnzVHU { get; set; }
    
    int AnzCAMT { get; set; }

    string SEPA_Art { get; set; }
    
    string Alias_Umb { get; set; }
    
    string Ltzt { get; set; }
    
    int VoP { get; set; }
  }
}
