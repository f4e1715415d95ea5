namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  /// <summary>
  /// Flat record of one import/export format: global layout settings plus 86 numbered
  /// position/description pairs. Code that walks the fields by index must stay in step with this
  /// fixed count. Per the member notes, fields 20 to 34 belong to PAIN1, 35 to 58 to CAMT1 and 59
  /// to 86 to CAMT2. New slots must therefore be appended after 86, not inserted, so the existing
  /// groups keep their numbers. Clone is expected to carry all pairs.
  /// </summary>
  public interface IImportExportDescription : IModel, ICloneable
  {
    /// <summary>
    /// importExport format type as string (e.g. "SWIFT", "BWS", ...)
    /// </summary>
    string db_typ { get; set; }

    /// <summary>
    /// end-of-line marker (default = ,,)
    /// </summary>
    string db_trsatz { get; set; }

    /// <summary>
    /// import only records starting with (DEPRECATED)
    /// </summary>
    string db_trfeld { get; set; }

    /// <summary>
    /// record length
    /// </summary>
    int db_lenzeil { get; set; }

    /// <summary>
    /// records (?)
    /// </summary>
    int db_anzzeil { get; set; }

    /// <summary>
    /// record start
    /// </summary>
    int db_lensatz { get; set; }

    /// <summary>
    /// line number
    /// </summary>
    int db_startsa { get; set; }

    /// <summary>
    /// import additionally CR/LF
    /// </summary>
    bool db_mitcrlf { get; set; }

    /// <summary>
    /// upper case
    /// </summary>
    bool db_mithoch { get; set; }

    /// <summary>
    /// configuration flags (import/export), combination of TwsBit_* values [does (probably) not include TwsBit_Aufart_*]
    /// </summary>
    int db_art { get; set; }

    /// <summary>
    /// records per "Buchungszeile" (export) / escape chars(?)
    /// </summary>
    int db_zeisatz { get; set; }

    /// <summary>
    /// import/export file name (if defined)
    /// </summary>
    string db_fname { get; set; }

    /// <summary>
    /// start position (length), 1st field
    /// </summary>
    int pos_feld1 { get; set; }

    /// <summary>
    /// description field 1
    /// </summary>
    string des_feld1 { get; set; }

    /// <summary>
    /// start position (length), 2nd field
    /// </summary>
    int pos_feld2 { get; set; }

    /// <summary>
    /// description field 2
    /// </summary>
    string des_feld2 { get; set; }

    /// <summary>
    /// start position (length), 3rd field
    /// </summary>
    int pos_feld3 { get; set; }

    /// <summary>
    /// description field 3
    /// </summary>
    string des_feld3 { get; set; }

    /// <summary>
    /// start position (length), 4th field
    /// </summary>
    int pos_feld4 { get; set; }

    /// <summary>
    /// description field 4
    /// </summary>
    string des_feld4 { get; set; }

    /// <summary>
    /// start position (length), 5th field
    /// </summary>
    int pos_feld5 { get; set; }

    /// <summary>
    /// description field 5
    /// </summary>
    string des_feld5 { get; set; }

    /// <summary>
    /// start position (length), 6th field
    /// </summary>
    int pos_feld6 { get; set; }

    /// <summary>
    /// description field 6
    /// </summary>
    string des_feld6 { get; set; }

    /// <summary>
    /// start position (length), 7th field
    /// </summary>
    int pos_feld7 { get; set; }

    /// <summary>
    /// description field 7
    /// </summary>
    string des_feld7 { get; set; }

    /// <summary>
    /// start position (length), 8th field
    /// </summary>
    int pos_feld8 { get; set; }

    /// <summary>
    /// description field 8
    /// </summary>
    string des_feld8 { get; set; }

    /// <summary>
    /// start position (length), 9th field
    /// </summary>
    int pos_feld9 { get; set; }

    /// <summary>
    /// description field 9
    /// </summary>
    string des_feld9 { get; set; }

    /// <summary>
    /// start position (length), 10th field
    /// </summary>
    int pos_feld10 { get; set; }

    /// <summary>
    /// description field 10
    /// </summary>
    string des_feld10 { get; set; }

    /// <summary>
    /// start position (length), 11th field
    /// </summary>
    int pos_feld11 { get; set; }

    /// <summary>
    /// description field 11
    /// </summary>
    string des_feld11 { get; set; }

    /// <summary>
    /// start position (length), 12th field
    /// </summary>
    int pos_feld12 { get; set; }

    /// <summary>
    /// description field 12
    /// </summary>
    string des_feld12 { get; set; }

    /// <summary>
    /// start position (length), 13th field
    /// </summary>
    int pos_feld13 { get; set; }

    /// <summary>
    /// description field 13
    /// </summary>
    string des_feld13 { get; set; }

    /// <summary>
    /// start position (length), 14th field
    /// </summary>
    int pos_feld14 { get; set; }

    /// <summary>
    /// description field 14
    /// </summary>
    string des_feld14 { get; set; }

    /// <summary>
    /// start position (length), 15th field
    /// </summary>
    int pos_feld15 { get; set; }

    /// <summary>
    /// description field 15
    /// </summary>
    string des_feld15 { get; set; }

    /// <summary>
    /// start position (length), 16th field
    /// </summary>
    int pos_feld16 { get; set; }

    /// <summary>
    /// description field 16
    /// </summary>
    string des_feld16 { get; set; }

    /// <summary>
    /// start position (length), 17th field
    /// </summary>
    int pos_feld17 { get; set; }

    /// <summary>
    /// description field 17
    /// </summary>
    string des_feld17 { get; set; }

    /// <summary>
    /// start position (length), 18th field
    /// </summary>
    int pos_feld18 { get; set; }

    /// <summary>
    /// description field 18
    /// </summary>
    string des_feld18 { get; set; }

    /// <summary>
    /// start position (length), 19th field
    /// </summary>
    int pos_feld19 { get; set; }

    /// <summary>
    /// description field 19
    /// </summary>
    string des_feld19 { get; set; }

    /// <summary>
    /// start position (length), 20th field PAIN1
    /// </summary>
    int pos_feld20 { get; set; }

    /// <summary>
    /// description field 20
    /// </summary>
    string des_feld20 { get; set; }

    /// <summary>
    /// start position (length), 21st field PAIN1
    /// </summary>
    int pos_feld21 { get; set; }

    /// <summary>
    /// description field 21
    /// </summary>
    string des_feld21 { get; set; }

    /// <summary>
    /// start position (length), 22nd field PAIN1
    /// </summary>
    int pos_feld22 { get; set; }

    /// <summary>
    /// description field 22
    /// </summary>
    string des_feld22 { get; set; }

    /// <summary>
    /// start position (length), 23rd field PAIN1
    /// </summary>
    int pos_feld23 { get; set; }

    /// <summary>
    /// description field 23
    /// </summary>
    string des_feld23 { get; set; }

    /// <summary>
    /// start position (length), 24th field PAIN1
    /// </summary>
    int pos_feld24 { get; set; }

    /// <summary>
    /// description field 24
    /// </summary>
    string des_feld24 { get; set; }

    /// <summary>
    /// start position (length), 25th field PAIN1
    /// </summary>
    int pos_feld25 { get; set; }

    /// <summary>
    /// description field 25
    /// </summary>
    string des_feld25 { get; set; }

    /// <summary>
    /// start position (length), 26th field PAIN1
    /// </summary>
    int pos_feld26 { get; set; }

    /// <summary>
    /// description field 26
    /// </summary>
    string des_feld26 { get; set; }

    /// <summary>
    /// start position (length), 27th field PAIN1
    /// </summary>
    int pos_feld27 { get; set; }

    /// <summary>
    /// description field 27
    /// </summary>
    string des_feld27 { get; set; }

    /// <summary>
    /// start position (length), 28th field PAIN1
    /// </summary>
    int pos_feld28 { get; set; }

    /// <summary>
    /// description field 28
    /// </summary>
    string des_feld28 { get; set; }

    /// <summary>
    /// start position (length), 29th field PAIN1
    /// </summary>
    int pos_feld29 { get; set; }

    /// <summary>
    /// description field 29
    /// </summary>
    string des_feld29 { get; set; }

    /// <summary>
    /// start position (length), 30th field PAIN1
    /// </summary>
    int pos_feld30 { get; set; }

    /// <summary>
    /// description field 30
    /// </summary>
    string des_feld30 { get; set; }

    /// <summary>
    /// start position (length), 31st field PAIN1
    /// </summary>
    int pos_feld31 { get; set; }

    /// <summary>
    /// description field 31
    /// </summary>
    string des_feld31 { get; set; }

    /// <summary>
    /// start position (length), 32nd field PAIN1
    /// </summary>
    int pos_feld32 { get; set; }

    /// <summary>
    /// description field 32
    /// </summary>
    string des_feld32 { get; set; }

    /// <summary>
    /// start position (length), 33rd field PAIN1
    /// </summary>
    int pos_feld33 { get; set; }

    /// <summary>
    /// description field 33
    /// </summary>
    string des_feld33 { get; set; }

    /// <summary>
    /// start position (length), 34th field PAIN1
    /// </summary>
    int pos_feld34 { get; set; }

    /// <summary>
    /// description field 34
    /// </summary>
    string des_feld34 { get; set; }

    /// <summary>
    /// start position (length), 35th field CAMT1
    /// </summary>
    int pos_feld35 { get; set; }

    /// <summary>
    /// description field 35
    /// </summary>
    string des_feld35 { get; set; }

    /// <summary>
    /// start position (length), 36th field CAMT1
    /// </summary>
    int pos_feld36 { get; set; }

    /// <summary>
    /// description field 36
    /// </summary>
    string des_feld36 { get; set; }

    /// <summary>
    /// start position (length), 37th field CAMT1
    /// </summary>
    int pos_feld37 { get; set; }

    /// <summary>
    /// description field 37
    /// </summary>
    string des_feld37 { get; set; }

    /// <summary>
    /// start position (length), 38th field CAMT1
    /// </summary>
    int pos_feld38 { get; set; }

    /// <summary>
    /// description field 38
    /// </summary>
    string des_feld38 { get; set; }

    /// <summary>
    /// start position (length), 39th field CAMT1
    /// </summary>
    int pos_feld39 { get; set; }

    /// <summary>
    /// description field 39
    /// </summary>
    string des_feld39 { get; set; }

    /// <summary>
    /// start position (length), 40th field CAMT1
    /// </summary>
    int pos_feld40 { get; set; }

    /// <summary>
    /// description field 40
    /// </summary>
    string des_feld40 { get; set; }

    /// <summary>
    /// start position (length), 41st field CAMT1
    /// </summary>
    int pos_feld41 { get; set; }

    /// <summary>
    /// description field 41
    /// </summary>
    string des_feld41 { get; set; }

    /// <summary>
    /// start position (length), 42nd field CAMT1
    /// </summary>
    int pos_feld42 { get; set; }

    /// <summary>
    /// description field 42
    /// </summary>
    string des_feld42 { get; set; }

    /// <summary>
    /// start position (length), 43rd field CAMT1
    /// </summary>
    int pos_feld43 { get; set; }

    /// <summary>
    /// description field 43
    /// </summary>
    string des_feld43 { get; set; }

    /// <summary>
    /// start position (length), 44th field CAMT1
    /// </summary>
    int pos_feld44 { get; set; }

    /// <summary>
    /// description field 44
    /// </summary>
    string des_feld44 { get; set; }

    /// <summary>
    /// start position (length), 45th field CAMT1
    /// </summary>
    int pos_feld45 { get; set; }

    /// <summary>
    /// description field 45
    /// </summary>
    string des_feld45 { get; set; }

    /// <summary>
    /// start position (length), 46th field CAMT1
    /// </summary>
    int pos_feld46 { get; set; }

    /// <summary>
    /// description field 46
    /// </summary>
    string des_feld46 { get; set; }

    /// <summary>
    /// start position (length), 47th field CAMT1
    /// </summary>
    int pos_feld47 { get; set; }

    /// <summary>
    /// description field 47
    /// </summary>
    string des_feld47 { get; set; }

    /// <summary>
    /// start position (length), 48th field CAMT1
    /// </summary>
    int pos_feld48 { get; set; }

    /// <summary>
    /// description field 48
    /// </summary>
    string des_feld48 { get; set; }

    /// <summary>
    /// start position (length), 49th field CAMT1
    /// </summary>
    int pos_feld49 { get; set; }

    /// <summary>
    /// description field 49
    /// </summary>
    string des_feld49 { get; set; }

    /// <summary>
    /// start position (length), 50th field CAMT1
    /// </summary>
    int pos_feld50 { get; set; }

    /// <summary>
    /// description field 50
    /// </summary>
    string des_feld50 { get; set; }

    /// <summary>
    /// start position (length), 51st field CAMT1
    /// </summary>
    int pos_feld51 { get; set; }

    /// <summary>
    /// description field 51
    /// </summary>
    string des_feld51 { get; set; }

    /// <summary>
    /// start position (length), 52nd field CAMT1
    /// </summary>
    int pos_feld52 { get; set; }

    /// <summary>
    /// description field 52
    /// </summary>
    string des_feld52 { get; set; }

    /// <summary>
    /// start position (length), 53rd field CAMT1
    /// </summary>
    int pos_feld53 { get; set; }

    /// <summary>
    /// description field 53
    /// </summary>
    string des_feld53 { get; set; }

    /// <summary>
    /// start position (length), 54th field CAMT1
    /// </summary>
    int pos_feld54 { get; set; }

    /// <summary>
    /// description field 54
    /// </summary>
    string des_feld54 { get; set; }

    /// <summary>
    /// start position (length), 55th field CAMT1
    /// </summary>
    int pos_feld55 { get; set; }

    /// <summary>
    /// description field 55
    /// </summary>
    string des_feld55 { get; set; }

    /// <summary>
    /// start position (length), 56th field CAMT1
    /// </summary>
    int pos_feld56 { get; set; }

    /// <summary>
    /// description field 56
    /// </summary>
    string des_feld56 { get; set; }

    /// <summary>
    /// start position (length), 57th field CAMT1
    /// </summary>
    int pos_feld57 { get; set; }

    /// <summary>
    /// description field 57
    /// </summary>
    string des_feld57 { get; set; }

    /// <summary>
    /// start position (length), 58th field CAMT1
    /// </summary>
    int pos_feld58 { get; set; }

    /// <summary>
    /// description field 58
    /// </summary>
    string des_feld58 { get; set; }

    /// <summary>
    /// start position (length), 59th field CAMT2
    /// </summary>
    int pos_feld59 { get; set; }

    /// <summary>
    /// description field 59
    /// </summary>
    string des_feld59 { get; set; }

    /// <summary>
    /// start position (length), 60th field CAMT2
    /// </summary>
    int pos_feld60 { get; set; }

    /// <summary>
    /// description field 60
    /// </summary>
    string des_feld60 { get; set; }

    /// <summary>
    /// start position (length), 61st field CAMT2
    /// </summary>
    int pos_feld61 { get; set; }

    /// <summary>
    /// description field 61
    /// </summary>
    string des_feld61 { get; set; }

    /// <summary>
    /// start position (length), 62nd field CAMT2
    /// </summary>
    int pos_feld62 { get; set; }

    /// <summary>
    /// description field 62
    /// </summary>
    string des_feld62 { get; set; }

    /// <summary>
    /// start position (length), 63rd field CAMT2
    /// </summary>
    int pos_feld63 { get; set; }

    /// <summary>
    /// description field 63
    /// </summary>
    string des_feld63 { get; set; }

    /// <summary>
    /// start position (length), 64th field CAMT2
    /// </summary>
    int pos_feld64 { get; set; }

    /// <summary>
    /// description field 64
    /// </summary>
    string des_feld64 { get; set; }

    /// <summary>
    /// start position (length), 65th field CAMT2
    /// </summary>
    int pos_feld65 { get; set; }

    /// <summary>
    /// description field 65
    /// </summary>
    string des_feld65 { get; set; }

    /// <summary>
    /// start position (length), 66th field CAMT2
    /// </summary>
    int pos_feld66 { get; set; }

    /// <summary>
    /// description field 66
    /// </summary>
    string des_feld66 { get; set; }

    /// <summary>
    /// start position (length), 67th field CAMT2
    /// </summary>
    int pos_feld67 { get; set; }

    /// <summary>
    /// description field 67
    /// </summary>
    string des_feld67 { get; set; }

    /// <summary>
    /// start position (length), 68th field CAMT2
    /// </summary>
    int pos_feld68 { get; set; }

    /// <summary>
    /// description field 68
    /// </summary>
    string des_feld68 { get; set; }

    /// <summary>
    /// start position (length), 69th field CAMT2
    /// </summary>
    int pos_feld69 { get; set; }

    /// <summary>
    /// description field 69
    /// </summary>
    string des_feld69 { get; set; }

    /// <summary>
    /// start position (length), 70th field CAMT2
    /// </summary>
    int pos_feld70 { get; set; }

    /// <summary>
    /// description field 70
    /// </summary>
    string des_feld70 { get; set; }

    /// <summary>
    /// start position (length), 71st field CAMT2
    /// </summary>
    int pos_feld71 { get; set; }

    /// <summary>
    /// description field 71
    /// </summary>
    string des_feld71 { get; set; }

    /// <summary>
    /// start position (length), 72nd field CAMT2
    /// </summary>
    int pos_feld72 { get; set; }

    /// <summary>
    /// description field 72
    /// </summary>
    string des_feld72 { get; set; }

    /// <summary>
    /// start position (length), 73rd field CAMT2
    /// </summary>
    int pos_feld73 { get; set; }

    /// <summary>
    /// description field 73
    /// </summary>
    string des_feld73 { get; set; }

    /// <summary>
    /// start position (length), 74th field CAMT2
    /// </summary>
    int pos_feld74 { get; set; }

    /// <summary>
    /// description field 74
    /// </summary>
    string des_feld74 { get; set; }

    /// <summary>
    /// start position (length), 75th field CAMT2
    /// </summary>
    int pos_feld75 { get; set; }

    /// <summary>
    /// description field 75
    /// </summary>
    string des_feld75 { get; set; }

    /// <summary>
    /// start position (length), 76th field CAMT2
    /// </summary>
    int pos_feld76 { get; set; }

    /// <summary>
    /// description field 76
    /// </summary>
    string des_feld76 { get; set; }

    /// <summary>
    /// start position (length), 77th field CAMT2
    /// </summary>
    int pos_feld77 { get; set; }

    /// <summary>
    /// description field 77
    /// </summary>
    string des_feld77 { get; set; }

    /// <summary>
    /// start position (length), 78th field CAMT2
    /// </summary>
    int pos_feld78 { get; set; }

    /// <summary>
    /// description field 78
    /// </summary>
    string des_feld78 { get; set; }

    /// <summary>
    /// start position (length), 79th field CAMT2
    /// </summary>
    int pos_feld79 { get; set; }

    /// <summary>
    /// description field 79
    /// </summary>
    string des_feld79 { get; set; }

    /// <summary>
    /// start position (length), 80th field CAMT2
    /// </summary>
    int pos_feld80 { get; set; }

    /// <summary>
    /// description field 80
    /// </summary>
    string des_feld80 { get; set; }

    /// <summary>
    /// start position (length), 81st field CAMT2
    /// </summary>
    int pos_feld81 { get; set; }

    /// <summary>
    /// description field 81
    /// </summary>
    string des_feld81 { get; set; }

    /// <summary>
    /// start position (length), 82nd field CAMT2
    /// </summary>
    int pos_feld82 { get; set; }

    /// <summary>
    /// description field 82
    /// </summary>
    string des_feld82 { get; set; }

    /// <summary>
    /// start position (length), 83rd field CAMT2
    /// </summary>
    int pos_feld83 { get; set; }

    /// <summary>
    /// description field 83
    /// </summary>
    string des_feld83 { get; set; }

    /// <summary>
    /// start position (length), 84th field CAMT2
    /// </summary>
    int pos_feld84 { get; set; }

    /// <summary>
    /// description field 84
    /// </summary>
    string des_feld84 { get; set; }

    /// <summary>
    /// start position (length), 85th field CAMT2
    /// </summary>
    int pos_feld85 { get; set; }

    /// <summary>
    /// description field 85
    /// </summary>
    string des_feld85 { get; set; }

    /// <summary>
    /// start position (length), 86th field CAMT2
    /// </summary>
    int pos_feld86 { get; set; }

    /// <summary>
    /// description field 86
    /// </summary>
    string des_feld86 { get; set; }

    /// <summary>
    /// A flag with no note; its meaning comes from the code that reads it.
    /// </summary>
    bool db_mitname { get; set; }

    /// <summary>
    /// Unlike the numbered fields, the alias is a free string with no position attached.
    /// </summary>
    string db_alias { get; set; }

    /// <summary>
    /// Another flag with no note; it is not part of the db_art bit combination.
    /// </summary>
    bool db_mitvorz { get; set; }
  }

  /// <summary>
  /// Maps a display name to a format bit value and its string form. LegacyType plus Value must
  /// together reproduce the stored type string, so changing either changes which stored
  /// descriptions match.
  /// </summary>
  public interface IImportExportDescriptionTypeDefinition : IModel, ICloneable
  {
    /// <summary>
    /// format name, e.g. "BWS" or "BTABCDM" (name to display in list)
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// format type, combination of TwsBit_* values
    /// </summary>
    ImportExportDescriptionType Value { get; set; }

    /// <summary>
    /// format type as string (LegacyType + Value == Type)
    /// </summary>
    string LegacyType { get; set; }

    /// <summary>
    /// the mask number used for export
    /// </summary>
    int MaskID { get; set; }

    /// <summary>
    /// is this an import definition (true) or an export definition (false)?
    /// </summary>
    bool IsImport { get; set; }

    /// <summary>
    /// will this file type contain amounts (e.g. not text)?
    /// </summary>
    bool HasAmounts { get; set; }
  }
}
