/*
 * Declares the editable properties of one import/export description item, a view model over an
 * IImportExportDescription model. A block of db_ settings comes first. Then come 86 numbered
 * pairs, in which pos_feldN is a nullable int and des_feldN a string. After them come db_mitname,
 * the required db_alias and db_mitvorz. Every named property carries a MaxLength bound from
 * ProfiCash.Common.Attributes, and exactly two, db_typ and db_alias, also carry Required; how
 * those bounds are checked depends on that attribute code. An int indexer reads and writes (int,
 * string) tuples shaped like one numbered pair, and Undo discards unsaved edits.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
   /// <summary>
   /// Each member has both a getter and a setter, so implementers must accept writes to every
   /// field, including null for the nullable int and bool ones.
   /// </summary>
   public interface IImportExportDescriptionItemViewModel : IBaseItemViewModel<IImportExportDescription>
   {

      #region Public presentation model properties

      /// <summary>
      /// db_typ is bounded to 8 characters and, with db_alias, is one of only two members marked
      /// Required.
      /// </summary>
      [MaxLength(8)]
      [Required]
      string db_typ { get; set; }

      /// <summary>
      /// db_trsatz and db_trfeld are strings limited to one character each, so a length check
      /// driven by these attributes would reject any value longer than a single char.
      /// </summary>
      [MaxLength(1)]
      string db_trsatz { get; set; }

      [MaxLength(1)]
      string db_trfeld { get; set; }

      /// <summary>
      /// db_lenzeil, db_anzzeil, db_lensatz and db_startsa are nullable ints, so null is a state
      /// distinct from 0. MaxLength(4) on an integer type gets its meaning only from the
      /// ProfiCash.Common.Attributes implementation, not from int itself.
      /// </summary>
      [MaxLength(4)]
      int? db_lenzeil { get; set; }

      [MaxLength(4)]
      int? db_anzzeil { get; set; }

      [MaxLength(4)]
      int? db_lensatz { get; set; }

      [MaxLength(4)]
      int? db_startsa { get; set; }

      /// <summary>
      /// db_mitcrlf and db_mithoch are bool?, giving three states (true, false, null); MaxLength(1)
      /// on them, as on the int? members, is interpreted only by the attribute code.
      /// </summary>
      [MaxLength(1)]
      bool? db_mitcrlf { get; set; }


      [MaxLength(1)]
      bool? db_mithoch { get; set; }

      /// <summary>
      /// db_art and db_zeisatz are nullable ints with the same single-width bound as the
      /// one-character strings above.
      /// </summary>
      [MaxLength(1)]
      int? db_art { get; set; }

      [MaxLength(1)]
      int? db_zeisatz { get; set; }

      /// <summary>
      /// db_fname allows up to 261 characters, the largest MaxLength in this interface; every other
      /// bound is 70 or smaller.
      /// </summary>
      [MaxLength(261)]
      string db_fname { get; set; }

      /// <summary>
      /// Numbered pairs start here and run without gaps to pos_feld86/des_feld86. For any N,
      /// pos_feldN is an int? bounded to 4 and des_feldN is a string bounded to 35 or 70. Example:
      /// N = 1 gives pos_feld1 (int?, 4) and des_feld1 (string, 35).
      /// </summary>
      [MaxLength(4)]
      int? pos_feld1 { get; set; }

      /// <summary>
      /// 35 characters is the usual des_feldN width; only des_feld3, des_feld4, des_feld21 and
      /// des_feld22 differ.
      /// </summary>
      [MaxLength(35)]
      string des_feld1 { get; set; }

      [MaxLength(4)]
      int? pos_feld2 { get; set; }

      [MaxLength(35)]
      string des_feld2 { get; set; }

      [MaxLength(4)]
      int? pos_feld3 { get; set; }

      /// <summary>
      /// des_feld3 is the first description widened to 70 characters; des_feld4, directly after it,
      /// has the same width.
      /// </summary>
      [MaxLength(70)]
      string des_feld3 { get; set; }

      [MaxLength(4)]
      int? pos_feld4 { get; set; }

      [MaxLength(70)]
      string des_feld4 { get; set; }

      [MaxLength(4)]
      int? pos_feld5 { get; set; }

      [MaxLength(35)]
      string des_feld5 { get; set; }

      [MaxLength(4)]
      int? pos_feld6 { get; set; }

      [MaxLength(35)]
      string des_feld6 { get; set; }

      [MaxLength(4)]
      int? pos_feld7 { get; set; }

      [MaxLength(35)]
      string des_feld7 { get; set; }

      [MaxLength(4)]
      int? pos_feld8 { get; set; }

      [MaxLength(35)]
      string des_feld8 { get; set; }

      [MaxLength(4)]
      int? pos_feld9 { get; set; }

      [MaxLength(35)]
      string des_feld9 { get; set; }

      [MaxLength(4)]
      int? pos_feld10 { get; set; }

      [MaxLength(35)]
      string des_feld10 { get; set; }

      [MaxLength(4)]
      int? pos_feld11 { get; set; }

      [MaxLength(35)]
      string des_feld11 { get; set; }

      [MaxLength(4)]
      int? pos_feld12 { get; set; }

      [MaxLength(35)]
      string des_feld12 { get; set; }

      [MaxLength(4)]
      int? pos_feld13 { get; set; }

      [MaxLength(35)]
      string des_feld13 { get; set; }

      [MaxLength(4)]
      int? pos_feld14 { get; set; }

      [MaxLength(35)]
      string des_feld14 { get; set; }

      [MaxLength(4)]
      int? pos_feld15 { get; set; }

      [MaxLength(35)]
      string des_feld15 { get; set; }

      [MaxLength(4)]
      int? pos_feld16 { get; set; }

      [MaxLength(35)]
      string des_feld16 { get; set; }

      [MaxLength(4)]
      int? pos_feld17 { get; set; }

      [MaxLength(35)]
      string des_feld17 { get; set; }

      [MaxLength(4)]
      int? pos_feld18 { get; set; }

      [MaxLength(35)]
      string des_feld18 { get; set; }

      [MaxLength(4)]
      int? pos_feld19 { get; set; }

      [MaxLength(35)]
      string des_feld19 { get; set; }

      [MaxLength(4)]
      int? pos_feld20 { get; set; }

      [MaxLength(35)]
      string des_feld20 { get; set; }

      [MaxLength(4)]
      int? pos_feld21 { get; set; }

      /// <summary>
      /// des_feld21 and des_feld22 are the second and last pair of 70-character descriptions; from
      /// des_feld23 onward every description is back to 35.
      /// </summary>
      [MaxLength(70)]
      string des_feld21 { get; set; }

      [MaxLength(4)]
      int? pos_feld22 { get; set; }

      [MaxLength(70)]
      string des_feld22 { get; set; }

      [MaxLength(4)]
      int? pos_feld23 { get; set; }

      [MaxLength(35)]
      string des_feld23 { get; set; }

      [MaxLength(4)]
      int? pos_feld24 { get; set; }

      [MaxLength(35)]
      string des_feld24 { get; set; }

      [MaxLength(4)]
      int? pos_feld25 { get; set; }

      [MaxLength(35)]
      string des_feld25 { get; set; }

      [MaxLength(4)]
      int? pos_feld26 { get; set; }

      [MaxLength(35)]
      string des_feld26 { get; set; }

      [MaxLength(4)]
      int? pos_feld27 { get; set; }

      [MaxLength(35)]
      string des_feld27 { get; set; }

      [MaxLength(4)]
      int? pos_feld28 { get; set; }

      [MaxLength(35)]
      string des_feld28 { get; set; }

      [MaxLength(4)]
      int? pos_feld29 { get; set; }

      [MaxLength(35)]
      string des_feld29 { get; set; }

      [MaxLength(4)]
      int? pos_feld30 { get; set; }

      [MaxLength(35)]
      string des_feld30 { get; set; }

      [MaxLength(4)]
      int? pos_feld31 { get; set; }

      [MaxLength(35)]
      string des_feld31 { get; set; }

      [MaxLength(4)]
      int? pos_feld32 { get; set; }

      [MaxLength(35)]
      string des_feld32 { get; set; }

      [MaxLength(4)]
      int? pos_feld33 { get; set; }

      [MaxLength(35)]
      string des_feld33 { get; set; }

      [MaxLength(4)]
      int? pos_feld34 { get; set; }

      [MaxLength(35)]
      string des_feld34 { get; set; }

      [MaxLength(4)]
      int? pos_feld35 { get; set; }

      [MaxLength(35)]
      string des_feld35 { get; set; }

      [MaxLength(4)]
      int? pos_feld36 { get; set; }

      [MaxLength(35)]
      string des_feld36 { get; set; }

      [MaxLength(4)]
      int? pos_feld37 { get; set; }

      [MaxLength(35)]
      string des_feld37 { get; set; }

      [MaxLength(4)]
      int? pos_feld38 { get; set; }

      [MaxLength(35)]
      string des_feld38 { get; set; }

      [MaxLength(4)]
      int? pos_feld39 { get; set; }

      [MaxLength(35)]
      string des_feld39 { get; set; }

      [MaxLength(4)]
      int? pos_feld40 { get; set; }

      [MaxLength(35)]
      string des_feld40 { get; set; }

      [MaxLength(4)]
      int? pos_feld41 { get; set; }

      [MaxLength(35)]
      string des_feld41 { get; set; }

      [MaxLength(4)]
      int? pos_feld42 { get; set; }

      [MaxLength(35)]
      string des_feld42 { get; set; }

      [MaxLength(4)]
      int? pos_feld43 { get; set; }

      [MaxLength(35)]
      string des_feld43 { get; set; }

      [MaxLength(4)]
      int? pos_feld44 { get; set; }

      [MaxLength(35)]
      string des_feld44 { get; set; }

      [MaxLength(4)]
      int? pos_feld45 { get; set; }

      [MaxLength(35)]
      string des_feld45 { get; set; }

      [MaxLength(4)]
      int? pos_feld46 { get; set; }

      [MaxLength(35)]
      string des_feld46 { get; set; }

      [MaxLength(4)]
      int? pos_feld47 { get; set; }

      [MaxLength(35)]
      string des_feld47 { get; set; }

      [MaxLength(4)]
      int? pos_feld48 { get; set; }

      [MaxLength(35)]
      string des_feld48 { get; set; }

      [MaxLength(4)]
      int? pos_feld49 { get; set; }

      [MaxLength(35)]
      string des_feld49 { get; set; }

      /// <summary>
      /// Pair 50 follows the same (int?, 4) and (string, 35) pattern as every pair from 23 to 86,
      /// so bulk edits can treat pairs 23 through 86 alike.
      /// </summary>
      [MaxLength(4)]
      int? pos_feld50 { get; set; }

      [MaxLength(35)]
      string des_feld50 { get; set; }

      [MaxLength(4)]
      int? pos_feld51 { get; set; }

      [MaxLength(35)]
      string des_feld51 { get; set; }

      [MaxLength(4)]
      int? pos_feld52 { get; set; }

      [MaxLength(35)]
      string des_feld52 { get; set; }

      [MaxLength(4)]
      int? pos_feld53 { get; set; }

      [MaxLength(35)]
      string des_feld53 { get; set; }

      [MaxLength(4)]
      int? pos_feld54 { get; set; }

      [MaxLength(35)]
      string des_feld54 { get; set; }

      [MaxLength(4)]
      int? pos_feld55 { get; set; }

      [MaxLength(35)]
      string des_feld55 { get; set; }

      [MaxLength(4)]
      int? pos_feld56 { get; set; }

      [MaxLength(35)]
      string des_feld56 { get; set; }

      [MaxLength(4)]
      int? pos_feld57 { get; set; }

      [MaxLength(35)]
      string des_feld57 { get; set; }

      [MaxLength(4)]
      int? pos_feld58 { get; set; }

      [MaxLength(35)]
      string des_feld58 { get; set; }

      [MaxLength(4)]
      int? pos_feld59 { get; set; }

      [MaxLength(35)]
      string des_feld59 { get; set; }

      [MaxLength(4)]
      int? pos_feld60 { get; set; }

      [MaxLength(35)]
      string des_feld60 { get; set; }

      [MaxLength(4)]
      int? pos_feld61 { get; set; }

      [MaxLength(35)]
      string des_feld61 { get; set; }

      [MaxLength(4)]
      int? pos_feld62 { get; set; }

      [MaxLength(35)]
      string des_feld62 { get; set; }

      [MaxLength(4)]
      int? pos_feld63 { get; set; }

      [MaxLength(35)]
      string des_feld63 { get; set; }

      [MaxLength(4)]
      int? pos_feld64 { get; set; }

      [MaxLength(35)]
      string des_feld64 { get; set; }

      [MaxLength(4)]
      int? pos_feld65 { get; set; }

      [MaxLength(35)]
      string des_feld65 { get; set; }

      [MaxLength(4)]
      int? pos_feld66 { get; set; }

      [MaxLength(35)]
      string des_feld66 { get; set; }

      [MaxLength(4)]
      int? pos_feld67 { get; set; }

      [MaxLength(35)]
      string des_feld67 { get; set; }

      [MaxLength(4)]
      int? pos_feld68 { get; set; }

      [MaxLength(35)]
      string des_feld68 { get; set; }

      [MaxLength(4)]
      int? pos_feld69 { get; set; }

      [MaxLength(35)]
      string des_feld69 { get; set; }

      [MaxLength(4)]
      int? pos_feld70 { get; set; }

      [MaxLength(35)]
      string des_feld70 { get; set; }

      [MaxLength(4)]
      int? pos_feld71 { get; set; }

      [MaxLength(35)]
      string des_feld71 { get; set; }

      [MaxLength(4)]
      int? pos_feld72 { get; set; }

      [MaxLength(35)]
      string des_feld72 { get; set; }

      [MaxLength(4)]
      int? pos_feld73 { get; set; }

      [MaxLength(35)]
      string des_feld73 { get; set; }

      [MaxLength(4)]
      int? pos_feld74 { get; set; }

      [MaxLength(35)]
      string des_feld74 { get; set; }

      [MaxLength(4)]
      int? pos_feld75 { get; set; }

      [MaxLength(35)]
      string des_feld75 { get; set; }

      [MaxLength(4)]
      int? pos_feld76 { get; set; }

      [MaxLength(35)]
      string des_feld76 { get; set; }

      [MaxLength(4)]
      int? pos_feld77 { get; set; }

      [MaxLength(35)]
      string des_feld77 { get; set; }

      [MaxLength(4)]
      int? pos_feld78 { get; set; }

      [MaxLength(35)]
      string des_feld78 { get; set; }

      [MaxLength(4)]
      int? pos_feld79 { get; set; }

      [MaxLength(35)]
      string des_feld79 { get; set; }

      [MaxLength(4)]
      int? pos_feld80 { get; set; }

      [MaxLength(35)]
      string des_feld80 { get; set; }

      [MaxLength(4)]
      int? pos_feld81 { get; set; }

      [MaxLength(35)]
      string des_feld81 { get; set; }

      [MaxLength(4)]
      int? pos_feld82 { get; set; }

      [MaxLength(35)]
      string des_feld82 { get; set; }

      [MaxLength(4)]
      int? pos_feld83 { get; set; }

      [MaxLength(35)]
      string des_feld83 { get; set; }

      [MaxLength(4)]
      int? pos_feld84 { get; set; }

      [MaxLength(35)]
      string des_feld84 { get; set; }

      [MaxLength(4)]
      int? pos_feld85 { get; set; }

      [MaxLength(35)]
      string des_feld85 { get; set; }

      /// <summary>
      /// pos_feld86/des_feld86 closes the numbered range at 86 pairs; adding a pair 87 changes the
      /// contract for every implementer and whatever range of Field the indexer accepts.
      /// </summary>
      [MaxLength(4)]
      int? pos_feld86 { get; set; }

      [MaxLength(35)]
      string des_feld86 { get; set; }

      /// <summary>
      /// db_mitname and db_mitvorz below are tri-state bool? flags placed after the numbered pairs
      /// rather than beside db_mitcrlf and db_mithoch.
      /// </summary>
      [MaxLength(1)]
      bool? db_mitname { get; set; }

      /// <summary>
      /// db_alias is the second Required member, bounded to 20 characters, so both a Required check
      /// and a length check apply to it.
      /// </summary>
      [MaxLength(20)]
      [Required]
      string db_alias { get; set; }

      [MaxLength(1)]
      bool? db_mitvorz { get; set; }

      #endregion

      /// <summary>
      /// The indexer pairs an int with a string, the same element types as pos_feldN and des_feldN,
      /// and is settable as well as gettable. The interface does not say which values of Field are
      /// valid or what happens outside them.
      /// </summary>
      Tuple<int, string> this[int Field] { get; set; }

      /// <summary>
      /// Reverts the unsaved changes and clears the new flag.
      /// </summary>
      void Undo();
   }
}
