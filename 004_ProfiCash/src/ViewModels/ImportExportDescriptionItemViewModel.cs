/*
 * Exposes one import/export description record as bindable properties. The record is held as the
 * Model of the base class's DataStore. There is a group of db_ format settings and 86 numbered
 * pairs, each a field position (pos_feldN) and a field description (des_feldN). Every getter reads
 * straight from DataStore.Model and yields null while no model is attached. Every setter does
 * nothing when there is no model or the value is unchanged, and otherwise passes the change to
 * DataStore.SetData with a lambda naming the model member. An integer indexer maps a zero-based
 * field number onto the matching pos_feldN/des_feldN pair by reflection, so callers can walk the
 * fields in a loop.
 */
using System;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;

using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// The IoCRegistration attribute ties this class to IImportExportDescriptionItemViewModel with
    /// the InstancePerDependency instantiation type. The generic base is closed over
    /// IImportExportDescription, and the model reached through DataStore carries every member that
    /// the properties below mirror one to one.
    /// </summary>
    [IoCRegistration(typeof(IImportExportDescriptionItemViewModel),IoCInstantiationType.InstancePerDependency)]
    public class ImportExportDescriptionItemViewModel : BaseItemViewModel<IImportExportDescription>, IImportExportDescriptionItemViewModel
    {

        /// <summary>
        /// Cached Type of this concrete class. Being private, it is used only by the indexer below,
        /// which looks up pos_feldN and des_feldN by name. GetProperty with just a name finds the
        /// public instance properties declared in this class.
        /// </summary>
        private static readonly System.Type type = typeof(ImportExportDescriptionItemViewModel);
        /// <summary>
        /// Does no setup of its own. Until the base class's DataStore has a Model, every getter
        /// here returns null, every setter is skipped, and the indexer reads (0, empty string).
        /// </summary>
        public ImportExportDescriptionItemViewModel()
        {
        }

        /*
         Use this property as index into the field properties:
            0 == pos_feld1 / des_feld1

            to get the position and description of any of the fields.
        */
        
        public Tuple<int, string> this[int Field]
        {
            // Builds property names from Field + 1, so Field 0 reads pos_feld1/des_feld1 and Field
            // 85 reads pos_feld86/des_feld86. A Field outside 0 to 85 names a property that does
            // not exist, GetProperty returns null, and GetValue is then called on null, throwing
            // NullReferenceException.
            get
            {
                // Reads through the pos_feldN property getter, so a missing model or an unset
                // position arrives as a boxed null, which Convert.ToInt32 turns into 0. A caller
                // therefore cannot tell an unset position from an explicit 0. Example: with
                // pos_feld3 set to 12, this[2].Item1 is 12; with pos_feld3 null it is 0.
                int Position = System.Convert.ToInt32(type.GetProperty(string.Format("pos_feld{0}", Field + 1)).GetValue(this));
                // Convert.ToString(object) returns an empty string for null, so Item2 is never
                // null, even when no model is attached or des_feldN was never set.
                string Description = System.Convert.ToString(type.GetProperty(string.Format("des_feld{0}", Field + 1)).GetValue(this));
                // A fresh Tuple is built on every read and is immutable. Nothing written to a
                // caller's copy reaches the model; only assigning through the indexer setter does.
                return new Tuple<int, string>(Position, Description);
            }

            // Writes through the public pos_feldN and des_feldN setters rather than touching the
            // model directly. The same rules therefore apply: nothing happens without a model,
            // equal values are skipped, and each changed half reaches DataStore.SetData as its own
            // change. The Field range 0 to 85 holds here too, and a null tuple throws on
            // value.Item1 before anything is written.
            set
            {
                // Item1 is a plain int boxed into the int? property, so assigning through the
                // indexer always leaves a number. A position can be cleared back to null only
                // through the pos_feldN property itself. The position is written before the
                // description, as two separate SetData calls.
                type.GetProperty(string.Format("pos_feld{0}", Field + 1)).SetValue(this, value.Item1);
                // Item2 may be null, which clears the description. Reading that same field back
                // through the getter then yields an empty string, not null.
                type.GetProperty(string.Format("des_feld{0}", Field + 1)).SetValue(this, value.Item2);

            }
        }



        #region #dbimpbes last file

        /// <summary>
        /// One of only two properties in this class marked Required, the other being db_alias. It
        /// holds a string with MaxLength 8.
        /// </summary>
        [Required]
        [MaxLength(8)]
        public string db_typ 
        {
            // The null-conditional read makes this getter, like every other in the class, return
            // null rather than throw while DataStore.Model is unset. It still relies on DataStore
            // itself being non-null.
            get => DataStore.Model?.db_typ;

            set
            {
                // Two guards are shared by every setter below. With no model, the assignment is
                // silently dropped. object.Equals is null-safe and compares boxed int? and bool?
                // values by value, so SetData is reached only for an actual change and never for a
                // rebind of the same value. The lambda names the model member, which is how
                // SetData knows where to write.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_typ, value))
                        DataStore.SetData(this, () => DataStore.Model.db_typ, value);
            }
        }
        
        /// <summary>
        /// 1=yes ,2=no add record terminator is necessary
        /// </summary>
        [MaxLength(1)]
        public string db_trsatz 
        {
            // Returns the model's value as stored. The 1/2 coding from the summary stays a
            // one-character string here and is never turned into a flag.
            get => DataStore.Model?.db_trsatz;

            set
            {
                // object.Equals on two strings compares them ordinally and case-sensitively, so
                // "A" replacing "a" counts as a change and is passed to SetData.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_trsatz, value))
                        DataStore.SetData(this, () => DataStore.Model.db_trsatz, value);
            }
        }
        
        /// <summary>
        ///  1=yes, 2= no field terminator is necessary if record is not fixed length
        /// </summary>
        [MaxLength(1)]
        public string db_trfeld 
        {
            // Uses the same one-character string coding as db_trsatz. This class performs no
            // translation from "1" or "2" to true or false.
            get => DataStore.Model?.db_trfeld;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_trfeld, value))
                        DataStore.SetData(this, () => DataStore.Model.db_trfeld, value);
            }
        }
        
        /// <summary>
        /// Here MaxLength(4) annotates an int?, as it does on the other numeric settings and on
        /// every pos_feldN. Nothing in this class reads the attribute, so no limit is applied by
        /// these accessors.
        /// </summary>
        [MaxLength(4)]
        public int? db_lenzeil 
        {
            // A null result means either that no model is attached or that the model holds no
            // value; the two cases look the same to a caller.
            get => DataStore.Model?.db_lenzeil;

            set
            {
                // With int?, null compared to null is equal and skipped, while null compared to 0
                // is a change and is passed on. Clearing a number back to null therefore goes
                // through SetData like any other edit.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_lenzeil, value))
                        DataStore.SetData(this, () => DataStore.Model.db_lenzeil, value);
            }
        }
        
        [MaxLength(4)]
        public int? db_anzzeil 
        {
            // Passed from the model unchanged; this class applies no range and no relation to
            // db_lenzeil.
            get => DataStore.Model?.db_anzzeil;

            set
            {
                // The value reaches the model only through SetData, never by direct assignment.
                // Whatever SetData does around a write happens for this property too.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_anzzeil, value))
                        DataStore.SetData(this, () => DataStore.Model.db_anzzeil, value);
            }
        }
        
        [MaxLength(4)]
        public int? db_lensatz 
        {
            // Stored and returned as given. No consistency with db_art or with the pos_feldN
            // lengths is checked in this class.
            get => DataStore.Model?.db_lensatz;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_lensatz, value))
                        DataStore.SetData(this, () => DataStore.Model.db_lensatz, value);
            }
        }
        
        /// <summary>
        /// First line to be x,
        /// </summary>
        [MaxLength(4)]
        public int? db_startsa 
        {
            // No range is applied in this class. A zero or negative start value is stored just
            // like any other int.
            get => DataStore.Model?.db_startsa;

            set
            {
                // Skipped when no model is attached, so a value bound before the model arrives is
                // lost, not queued.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_startsa, value))
                        DataStore.SetData(this, () => DataStore.Model.db_startsa, value);
            }
        }
        
        /// <summary>
        /// 1=yes 2= no this signifies that full lines are to be imported if they contain the terminators
        /// </summary>
        [MaxLength(1)]
        public bool? db_mitcrlf 
        {
            // Held as bool?, giving three states: true, false and null. Null also comes back
            // whenever no model is attached. The 1/2 coding named in the summary does not appear
            // in this type.
            get => DataStore.Model?.db_mitcrlf;

            set
            {
                // Boxed bool? values compare by value, so setting false over false does nothing,
                // while setting false over null is a real change.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_mitcrlf, value))
                        DataStore.SetData(this, () => DataStore.Model.db_mitcrlf, value);
            }
        }
        
        /// <summary>
        /// 1=yes, 2=no// header of the file is also to be imported
        /// </summary>
        [MaxLength(1)]
        public bool? db_mithoch 
        {
            // Another three-state flag, read straight from the model with no default. Code that
            // needs a plain bool has to decide what null means.
            get => DataStore.Model?.db_mithoch;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_mithoch, value))
                        DataStore.SetData(this, () => DataStore.Model.db_mithoch, value);
            }
        }
        
        /// <summary>
        /// 0=variable 1=fixed length
        /// </summary>
        [MaxLength(1)]
        public int? db_art 
        {
            // The 0/1 coding in the summary is carried as an int?. This class does not restrict
            // the value to those two numbers.
            get => DataStore.Model?.db_art;

            set
            {
                // Because the pos_feldN summaries speak of lengths in the fixed case, db_art is
                // what gives those numbers their meaning. This class stores them without regard to
                // db_art.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_art, value))
                        DataStore.SetData(this, () => DataStore.Model.db_art, value);
            }
        }
        
        /// <summary>
        /// terminator used default 2=;
        /// </summary>
        [MaxLength(1)]
        public int? db_zeisatz 
        {
            // The terminator is kept as a numeric code, not as a character. This class never maps
            // the code to a character.
            get => DataStore.Model?.db_zeisatz;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_zeisatz, value))
                        DataStore.SetData(this, () => DataStore.Model.db_zeisatz, value);
            }
        }
        
        /// <summary>
        /// name of import export description - if directory structure is included a path may be included. If no path is included the path of the description file is used.
        /// </summary>
        [MaxLength(261)]
        public string db_fname 
        {
            // At 261, this is the longest string limit in the class. The path handling described
            // in the summary is not done here; the string is stored exactly as given.
            get => DataStore.Model?.db_fname;

            set
            {
                // Equal paths differing only in letter case still count as a change, because the
                // comparison is ordinal.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_fname, value))
                        DataStore.SetData(this, () => DataStore.Model.db_fname, value);
            }
        }
        
        /// <summary>
        /// position of field //with fixed length also length of the file
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld1 
        {
            // Item1 of this[0]. The indexer reads it through this getter and writes it through the
            // setter below.
            get => DataStore.Model?.pos_feld1;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld1, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld1, value);
            }
        }
        
        /// <summary>
        /// description of the field
        /// </summary>
        [MaxLength(70)]
        public string des_feld1 
        {
            // Item2 of this[0]. des_feld1 to des_feld5 carry MaxLength 70, while des_feld6 onward
            // carry 35.
            get => DataStore.Model?.des_feld1;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld1, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld1, value);
            }
        }
        
        /// <summary>
        /// position of the field //with fixed lenght length of this field for example 8 [15]
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld2 
        {
            // Item1 of this[1]. The indexer reaches it by building the name "pos_feld2" from Field
            // + 1.
            get => DataStore.Model?.pos_feld2;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld2, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld2, value);
            }
        }
        
        /// <summary>
        /// Item2 of this[1]. As with every des_feldN, the indexer reads a null description here as
        /// an empty string.
        /// </summary>
        [MaxLength(70)]
        public string des_feld2 
        {
            get => DataStore.Model?.des_feld2;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld2, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld2, value);
            }
        }
        
        /// <summary>
        /// pos_feld3 and des_feld3 form the pair behind this[2]: Item1 comes from here and Item2
        /// from des_feld3.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld3 
        {
            get => DataStore.Model?.pos_feld3;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld3, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld3, value);
            }
        }
        
        /// <summary>
        /// Item2 of this[2], limited to 70 like the first five descriptions.
        /// </summary>
        [MaxLength(70)]
        public string des_feld3 
        {
            get => DataStore.Model?.des_feld3;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld3, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld3, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[3]. A null stored here is read by the indexer as position 0.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld4 
        {
            get => DataStore.Model?.pos_feld4;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld4, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld4, value);
            }
        }
        
        /// <summary>
        /// Item2 of this[3], the fourth of the five 70-character descriptions.
        /// </summary>
        [MaxLength(70)]
        public string des_feld4 
        {
            get => DataStore.Model?.des_feld4;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld4, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld4, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[4], the last pair whose description allows 70 characters.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld5 
        {
            get => DataStore.Model?.pos_feld5;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld5, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld5, value);
            }
        }
        
        /// <summary>
        /// Item2 of this[4]. This is the last description with MaxLength 70; from des_feld6 on the
        /// limit drops to 35.
        /// </summary>
        [MaxLength(70)]
        public string des_feld5 
        {
            get => DataStore.Model?.des_feld5;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld5, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld5, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[5]. This pair opens the run with 35-character descriptions that continues
        /// to des_feld86.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld6 
        {
            get => DataStore.Model?.pos_feld6;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld6, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld6, value);
            }
        }

        /// <summary>
        /// Item2 of this[5], the first description marked MaxLength 35.
        /// </summary>
        [MaxLength(35)]
        public string des_feld6 
        {
            get => DataStore.Model?.des_feld6;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld6, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld6, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[6]. The indexer's setter writes it first, before des_feld7.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld7 
        {
            get => DataStore.Model?.pos_feld7;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld7, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld7, value);
            }
        }
        
        /// <summary>
        /// Item2 of this[6]. Writing a null tuple element here clears the stored description.
        /// </summary>
        [MaxLength(35)]
        public string des_feld7 
        {
            get => DataStore.Model?.des_feld7;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld7, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld7, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[7]. Setting the same number again through the indexer is skipped by the
        /// equality guard.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld8 
        {
            get => DataStore.Model?.pos_feld8;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld8, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld8, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld8 
        {
            get => DataStore.Model?.des_feld8;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld8, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld8, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[8]. Example: with a model holding pos_feld9 = 40 and des_feld9 = "X",
        /// this[8] returns (40, "X").
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld9 
        {
            get => DataStore.Model?.pos_feld9;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld9, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld9, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld9 
        {
            get => DataStore.Model?.des_feld9;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld9, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld9, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[9]. Together with des_feld10 it is the pair reached when the indexer is
        /// called with 9.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld10 
        {
            get => DataStore.Model?.pos_feld10;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld10, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld10, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld10 
        {
            get => DataStore.Model?.des_feld10;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld10, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld10, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[10]. From here on each pair differs from its neighbours only in its
        /// number.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld11 
        {
            get => DataStore.Model?.pos_feld11;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld11, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld11, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld11 
        {
            get => DataStore.Model?.des_feld11;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld11, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld11, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[11]. Like every pos_feldN, it can be cleared to null only through this
        /// property, not through the indexer.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld12 
        {
            get => DataStore.Model?.pos_feld12;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld12, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld12, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld12 
        {
            get => DataStore.Model?.des_feld12;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld12, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld12, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[12], paired with des_feld13 as Item2.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld13 
        {
            get => DataStore.Model?.pos_feld13;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld13, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld13, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld13 
        {
            get => DataStore.Model?.des_feld13;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld13, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld13, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[13]. Without a model, reads give null here and 0 through the indexer.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld14 
        {
            get => DataStore.Model?.pos_feld14;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld14, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld14, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld14 
        {
            get => DataStore.Model?.des_feld14;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld14, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld14, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[14]. The indexer looks up the name "pos_feld15" on every access; nothing
        /// is cached per field.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld15 
        {
            get => DataStore.Model?.pos_feld15;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld15, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld15, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld15 
        {
            get => DataStore.Model?.des_feld15;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld15, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld15, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[15], paired with des_feld16.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld16 
        {
            get => DataStore.Model?.pos_feld16;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld16, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld16, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld16 
        {
            get => DataStore.Model?.des_feld16;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld16, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld16, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[16]. A write through the indexer triggers at most two SetData calls, one
        /// for each half that changed.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld17 
        {
            get => DataStore.Model?.pos_feld17;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld17, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld17, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld17 
        {
            get => DataStore.Model?.des_feld17;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld17, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld17, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[17], paired with des_feld18.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld18 
        {
            get => DataStore.Model?.pos_feld18;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld18, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld18, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld18 
        {
            get => DataStore.Model?.des_feld18;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld18, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld18, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[18]. The name used by the indexer is "pos_feld19", built from 18 + 1.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld19 
        {
            get => DataStore.Model?.pos_feld19;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld19, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld19, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld19 
        {
            get => DataStore.Model?.des_feld19;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld19, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld19, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[19], paired with des_feld20 as Item2.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld20 
        {
            get => DataStore.Model?.pos_feld20;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld20, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld20, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld20 
        {
            get => DataStore.Model?.des_feld20;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld20, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld20, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[20]. As everywhere here, an unchanged value never reaches SetData.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld21 
        {
            get => DataStore.Model?.pos_feld21;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld21, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld21, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld21 
        {
            get => DataStore.Model?.des_feld21;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld21, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld21, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[21], paired with des_feld22.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld22 
        {
            get => DataStore.Model?.pos_feld22;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld22, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld22, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld22 
        {
            get => DataStore.Model?.des_feld22;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld22, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld22, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[22]. Reading through the indexer turns a null here into 0.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld23 
        {
            get => DataStore.Model?.pos_feld23;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld23, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld23, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld23 
        {
            get => DataStore.Model?.des_feld23;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld23, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld23, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[23], paired with des_feld24.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld24 
        {
            get => DataStore.Model?.pos_feld24;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld24, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld24, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld24 
        {
            get => DataStore.Model?.des_feld24;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld24, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld24, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[24]. The indexer reaches it with Field 24, since the names start at 1 and
        /// the index starts at 0.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld25 
        {
            get => DataStore.Model?.pos_feld25;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld25, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld25, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld25 
        {
            get => DataStore.Model?.des_feld25;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld25, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld25, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[25], paired with des_feld26.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld26 
        {
            get => DataStore.Model?.pos_feld26;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld26, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld26, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld26 
        {
            get => DataStore.Model?.des_feld26;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld26, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld26, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[26]. Writing only a description through the indexer still passes a
        /// position, so pos_feld27 is rewritten if it differs.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld27 
        {
            get => DataStore.Model?.pos_feld27;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld27, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld27, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld27 
        {
            get => DataStore.Model?.des_feld27;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld27, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld27, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[27], paired with des_feld28.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld28 
        {
            get => DataStore.Model?.pos_feld28;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld28, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld28, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld28 
        {
            get => DataStore.Model?.des_feld28;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld28, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld28, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[28]. Like every other position, it is stored as int? on the model.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld29 
        {
            get => DataStore.Model?.pos_feld29;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld29, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld29, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld29 
        {
            get => DataStore.Model?.des_feld29;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld29, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld29, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[29], paired with des_feld30.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld30 
        {
            get => DataStore.Model?.pos_feld30;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld30, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld30, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld30 
        {
            get => DataStore.Model?.des_feld30;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld30, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld30, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[30]. Silently ignored on write while no model is attached.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld31 
        {
            get => DataStore.Model?.pos_feld31;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld31, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld31, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld31 
        {
            get => DataStore.Model?.des_feld31;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld31, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld31, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[31], paired with des_feld32.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld32 
        {
            get => DataStore.Model?.pos_feld32;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld32, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld32, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld32 
        {
            get => DataStore.Model?.des_feld32;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld32, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld32, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[32]. Through the indexer it reads as 0 when unset.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld33 
        {
            get => DataStore.Model?.pos_feld33;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld33, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld33, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld33 
        {
            get => DataStore.Model?.des_feld33;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld33, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld33, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[33], paired with des_feld34.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld34 
        {
            get => DataStore.Model?.pos_feld34;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld34, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld34, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld34 
        {
            get => DataStore.Model?.des_feld34;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld34, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld34, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[34]. The indexer's setter writes it before des_feld35, as two separate
        /// changes.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld35 
        {
            get => DataStore.Model?.pos_feld35;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld35, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld35, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld35 
        {
            get => DataStore.Model?.des_feld35;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld35, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld35, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[35], paired with des_feld36.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld36 
        {
            get => DataStore.Model?.pos_feld36;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld36, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld36, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld36 
        {
            get => DataStore.Model?.des_feld36;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld36, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld36, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[36]. The name the indexer looks up is "pos_feld37".
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld37 
        {
            get => DataStore.Model?.pos_feld37;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld37, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld37, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld37 
        {
            get => DataStore.Model?.des_feld37;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld37, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld37, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[37], paired with des_feld38.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld38 
        {
            get => DataStore.Model?.pos_feld38;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld38, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld38, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld38 
        {
            get => DataStore.Model?.des_feld38;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld38, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld38, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[38]. An equal value is skipped before SetData.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld39 
        {
            get => DataStore.Model?.pos_feld39;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld39, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld39, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld39 
        {
            get => DataStore.Model?.des_feld39;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld39, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld39, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[39], paired with des_feld40.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld40 
        {
            get => DataStore.Model?.pos_feld40;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld40, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld40, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld40 
        {
            get => DataStore.Model?.des_feld40;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld40, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld40, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[40]. A null model means null here and 0 through this[40].
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld41 
        {
            get => DataStore.Model?.pos_feld41;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld41, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld41, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld41 
        {
            get => DataStore.Model?.des_feld41;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld41, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld41, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[41], paired with des_feld42.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld42 
        {
            get => DataStore.Model?.pos_feld42;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld42, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld42, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld42 
        {
            get => DataStore.Model?.des_feld42;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld42, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld42, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[42]. Both halves of the pair carry the same MaxLength metadata as their
        /// neighbours.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld43 
        {
            get => DataStore.Model?.pos_feld43;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld43, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld43, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld43 
        {
            get => DataStore.Model?.des_feld43;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld43, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld43, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[43], paired with des_feld44.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld44 
        {
            get => DataStore.Model?.pos_feld44;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld44, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld44, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld44 
        {
            get => DataStore.Model?.des_feld44;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld44, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld44, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[44]. Reached by the indexer with Field 44.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld45 
        {
            get => DataStore.Model?.pos_feld45;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld45, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld45, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld45 
        {
            get => DataStore.Model?.des_feld45;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld45, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld45, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[45], paired with des_feld46.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld46 
        {
            get => DataStore.Model?.pos_feld46;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld46, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld46, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld46 
        {
            get => DataStore.Model?.des_feld46;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld46, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld46, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[46]. The indexer can set it only to a number, never back to null.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld47 
        {
            get => DataStore.Model?.pos_feld47;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld47, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld47, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld47 
        {
            get => DataStore.Model?.des_feld47;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld47, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld47, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[47], paired with des_feld48.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld48 
        {
            get => DataStore.Model?.pos_feld48;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld48, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld48, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld48 
        {
            get => DataStore.Model?.des_feld48;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld48, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld48, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[48]. Read by the indexer through this getter, so the same null handling
        /// applies.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld49 
        {
            get => DataStore.Model?.pos_feld49;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld49, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld49, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld49 
        {
            get => DataStore.Model?.des_feld49;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld49, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld49, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[49], paired with des_feld50.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld50 
        {
            get => DataStore.Model?.pos_feld50;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld50, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld50, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld50 
        {
            get => DataStore.Model?.des_feld50;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld50, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld50, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[50]. Field 50 in the indexer maps here by adding one.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld51 
        {
            get => DataStore.Model?.pos_feld51;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld51, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld51, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld51 
        {
            get => DataStore.Model?.des_feld51;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld51, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld51, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[51], paired with des_feld52.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld52 
        {
            get => DataStore.Model?.pos_feld52;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld52, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld52, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld52 
        {
            get => DataStore.Model?.des_feld52;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld52, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld52, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[52]. An unset value reads as 0 through the indexer.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld53 
        {
            get => DataStore.Model?.pos_feld53;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld53, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld53, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld53 
        {
            get => DataStore.Model?.des_feld53;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld53, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld53, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[53], paired with des_feld54.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld54 
        {
            get => DataStore.Model?.pos_feld54;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld54, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld54, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld54 
        {
            get => DataStore.Model?.des_feld54;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld54, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld54, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[54]. Writes go through SetData only when the value differs.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld55 
        {
            get => DataStore.Model?.pos_feld55;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld55, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld55, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld55 
        {
            get => DataStore.Model?.des_feld55;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld55, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld55, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[55], paired with des_feld56.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld56 
        {
            get => DataStore.Model?.pos_feld56;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld56, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld56, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld56 
        {
            get => DataStore.Model?.des_feld56;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld56, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld56, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[56]. The name "pos_feld57" is built from 56 + 1.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld57 
        {
            get => DataStore.Model?.pos_feld57;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld57, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld57, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld57 
        {
            get => DataStore.Model?.des_feld57;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld57, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld57, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[57], paired with des_feld58.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld58 
        {
            get => DataStore.Model?.pos_feld58;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld58, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld58, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld58 
        {
            get => DataStore.Model?.des_feld58;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld58, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld58, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[58]. Assignments are dropped while no model is attached.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld59 
        {
            get => DataStore.Model?.pos_feld59;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld59, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld59, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld59 
        {
            get => DataStore.Model?.des_feld59;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld59, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld59, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[59], paired with des_feld60.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld60 
        {
            get => DataStore.Model?.pos_feld60;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld60, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld60, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld60 
        {
            get => DataStore.Model?.des_feld60;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld60, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld60, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[60]. Reading this[60] returns this value, or 0 if it is null.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld61 
        {
            get => DataStore.Model?.pos_feld61;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld61, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld61, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld61 
        {
            get => DataStore.Model?.des_feld61;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld61, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld61, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[61], paired with des_feld62.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld62 
        {
            get => DataStore.Model?.pos_feld62;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld62, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld62, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld62 
        {
            get => DataStore.Model?.des_feld62;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld62, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld62, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[62]. Reached with Field 62.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld63 
        {
            get => DataStore.Model?.pos_feld63;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld63, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld63, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld63 
        {
            get => DataStore.Model?.des_feld63;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld63, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld63, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[63], paired with des_feld64.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld64 
        {
            get => DataStore.Model?.pos_feld64;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld64, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld64, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld64 
        {
            get => DataStore.Model?.des_feld64;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld64, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld64, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[64]. Written first when the indexer assigns this[64].
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld65 
        {
            get => DataStore.Model?.pos_feld65;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld65, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld65, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld65 
        {
            get => DataStore.Model?.des_feld65;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld65, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld65, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[65], paired with des_feld66.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld66 
        {
            get => DataStore.Model?.pos_feld66;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld66, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld66, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld66 
        {
            get => DataStore.Model?.des_feld66;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld66, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld66, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[66]. Clearing it to null works only through this property.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld67 
        {
            get => DataStore.Model?.pos_feld67;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld67, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld67, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld67 
        {
            get => DataStore.Model?.des_feld67;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld67, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld67, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[67], paired with des_feld68.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld68 
        {
            get => DataStore.Model?.pos_feld68;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld68, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld68, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld68 
        {
            get => DataStore.Model?.des_feld68;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld68, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld68, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[68]. Like the others, a null here is read as 0 through the indexer.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld69 
        {
            get => DataStore.Model?.pos_feld69;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld69, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld69, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld69 
        {
            get => DataStore.Model?.des_feld69;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld69, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld69, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[69], paired with des_feld70.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld70 
        {
            get => DataStore.Model?.pos_feld70;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld70, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld70, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld70 
        {
            get => DataStore.Model?.des_feld70;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld70, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld70, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[70]. The name the indexer builds is "pos_feld71".
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld71 
        {
            get => DataStore.Model?.pos_feld71;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld71, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld71, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld71 
        {
            get => DataStore.Model?.des_feld71;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld71, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld71, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[71], paired with des_feld72.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld72 
        {
            get => DataStore.Model?.pos_feld72;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld72, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld72, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld72 
        {
            get => DataStore.Model?.des_feld72;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld72, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld72, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[72]. Equal writes are skipped before SetData.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld73 
        {
            get => DataStore.Model?.pos_feld73;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld73, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld73, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld73 
        {
            get => DataStore.Model?.des_feld73;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld73, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld73, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[73], paired with des_feld74.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld74 
        {
            get => DataStore.Model?.pos_feld74;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld74, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld74, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld74 
        {
            get => DataStore.Model?.des_feld74;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld74, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld74, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[74]. Reached with Field 74.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld75 
        {
            get => DataStore.Model?.pos_feld75;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld75, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld75, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld75 
        {
            get => DataStore.Model?.des_feld75;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld75, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld75, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[75], paired with des_feld76.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld76 
        {
            get => DataStore.Model?.pos_feld76;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld76, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld76, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld76 
        {
            get => DataStore.Model?.des_feld76;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld76, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld76, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[76]. Writes are ignored without a model.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld77 
        {
            get => DataStore.Model?.pos_feld77;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld77, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld77, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld77 
        {
            get => DataStore.Model?.des_feld77;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld77, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld77, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[77], paired with des_feld78.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld78 
        {
            get => DataStore.Model?.pos_feld78;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld78, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld78, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld78 
        {
            get => DataStore.Model?.des_feld78;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld78, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld78, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[78]. The indexer reads it as 0 when it is null.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld79 
        {
            get => DataStore.Model?.pos_feld79;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld79, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld79, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld79 
        {
            get => DataStore.Model?.des_feld79;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld79, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld79, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[79], paired with des_feld80.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld80 
        {
            get => DataStore.Model?.pos_feld80;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld80, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld80, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld80 
        {
            get => DataStore.Model?.des_feld80;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld80, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld80, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[80]. The name "pos_feld81" comes from 80 + 1.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld81 
        {
            get => DataStore.Model?.pos_feld81;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld81, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld81, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld81 
        {
            get => DataStore.Model?.des_feld81;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld81, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld81, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[81], paired with des_feld82.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld82 
        {
            get => DataStore.Model?.pos_feld82;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld82, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld82, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld82 
        {
            get => DataStore.Model?.des_feld82;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld82, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld82, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[82]. Written before des_feld83 by the indexer's setter.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld83 
        {
            get => DataStore.Model?.pos_feld83;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld83, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld83, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld83 
        {
            get => DataStore.Model?.des_feld83;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld83, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld83, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[83], paired with des_feld84.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld84 
        {
            get => DataStore.Model?.pos_feld84;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld84, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld84, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld84 
        {
            get => DataStore.Model?.des_feld84;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld84, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld84, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[84], the second-to-last pair reachable through the indexer.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld85 
        {
            get => DataStore.Model?.pos_feld85;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld85, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld85, value);
            }
        }
        
        [MaxLength(35)]
        public string des_feld85 
        {
            get => DataStore.Model?.des_feld85;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld85, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld85, value);
            }
        }
        
        /// <summary>
        /// Item1 of this[85], the last pair the indexer can reach. Field 86 would name pos_feld87,
        /// which does not exist, and the lookup would fail.
        /// </summary>
        [MaxLength(4)]
        public int? pos_feld86 
        {
            get => DataStore.Model?.pos_feld86;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.pos_feld86, value))
                        DataStore.SetData(this, () => DataStore.Model.pos_feld86, value);
            }
        }
        
        /// <summary>
        /// Item2 of this[85]. Like every des_feldN from 6 on, it is marked MaxLength 35.
        /// </summary>
        [MaxLength(35)]
        public string des_feld86 
        {
            get => DataStore.Model?.des_feld86;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.des_feld86, value))
                        DataStore.SetData(this, () => DataStore.Model.des_feld86, value);
            }
        }
        /// <summary>
        /// letztern Eintrag nach Benennung benutzen wenn nicht gefunden erstellen 1 = yes
        /// </summary>
        [MaxLength(1)]
        public bool? db_mitname 
        {
            // Another three-state bool? flag like db_mitcrlf and db_mithoch, and null whenever no
            // model is attached.
            get => DataStore.Model?.db_mitname;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_mitname, value))
                        DataStore.SetData(this, () => DataStore.Model.db_mitname, value);
            }
        }
        
        /// <summary>
        /// The second Required property besides db_typ, with a string limit of 20.
        /// </summary>
        [Required]
        [MaxLength(20)]
        public string db_alias 
        {
            get => DataStore.Model?.db_alias;

            set
            {
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_alias, value))
                        DataStore.SetData(this, () => DataStore.Model.db_alias, value);
            }
        }
        
        /// <summary>
        /// 1=yes 2=no outflows/inflows may be imported in advance , only available for category 8-10
        /// </summary>
        [MaxLength(1)]
        public bool? db_mitvorz 
        {
            // This class passes any bool? to the model, whatever the category; the limit named in
            // the summary is not checked in these accessors.
            get => DataStore.Model?.db_mitvorz;

            set
            {
                // As in every setter above, the value reaches the model only through
                // DataStore.SetData, after the model and equality guards, and never by direct
                // assignment.
                if (DataStore.Model != null)
                    if (!object.Equals(DataStore.Model?.db_mitvorz, value))
                        DataStore.SetData(this, () => DataStore.Model.db_mitvorz, value);
            }
        }
        
        #endregion
    }
}
