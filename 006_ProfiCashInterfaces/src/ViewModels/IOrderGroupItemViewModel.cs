namespace ProfiCash.Interfaces.ViewModels
{
    using System;
    using System.Collections.ObjectModel;

    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.ViewModels.Base;

    /// <summary>
    /// Editable view model for one standing order group, wrapping IOrderGroup. Nr is Required and
    /// has at most three digits. Zweck1 to Zweck4 allow 35 characters each, while Zweck5 to Zweck14
    /// allow only 27, so the purpose lines do not share one length. Betrag, Brutto, Skontoabs and
    /// Mwstabs allow 12 digits with 2 decimal places. Skontopro and Mwstpro allow 4 digits with 2
    /// decimal places, so the largest value is 99.99. The members after abweichKnd carry no
    /// MaxLength. Gruppe, TxtSchlBezeichnung, TurnusText, Faellig and Purpose are read-only values
    /// derived for display. The Is...Visible flags control which optional columns the screen shows.
    /// </summary>
    public interface IOrderGroupItemViewModel : IBaseItemViewModel<IOrderGroup>
    {

        /// <summary>
        /// Gets or sets the nr.
        /// </summary>
        /// <value>
        /// The nr.
        /// </value>
        [Required][MaxLength(3, 0)]
        int? Nr { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [MaxLength(27, 0)]
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the zweck1.
        /// </summary>
        /// <value>
        /// The zweck1.
        /// </value>
        [MaxLength(35, 0)]
        string Zweck1 { get; set; }

        /// <summary>
        /// Gets or sets the zweck2.
        /// </summary>
        /// <value>
        /// The zweck2.
        /// </value>
        [MaxLength(35, 0)]
        string Zweck2 { get; set; }

        /// <summary>
        /// Gets or sets the zweck3.
        /// </summary>
        /// <value>
        /// The zweck3.
        /// </value>
        [MaxLength(35, 0)]
        string Zweck3 { get; set; }

        /// <summary>
        /// Gets or sets the zweck4.
        /// </summary>
        /// <value>
        /// The zweck4.
        /// </value>
        [MaxLength(35, 0)]
        string Zweck4 { get; set; }

        /// <summary>
        /// Gets or sets the zweck5.
        /// </summary>
        /// <value>
        /// The zweck5.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck5 { get; set; }

        /// <summary>
        /// Gets or sets the zweck6.
        /// </summary>
        /// <value>
        /// The zweck6.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck6 { get; set; }

        /// <summary>
        /// Gets or sets the zweck7.
        /// </summary>
        /// <value>
        /// The zweck7.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck7 { get; set; }

        /// <summary>
        /// Gets or sets the zweck8.
        /// </summary>
        /// <value>
        /// The zweck8.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck8 { get; set; }

        /// <summary>
        /// Gets or sets the zweck9.
        /// </summary>
        /// <value>
        /// The zweck9.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck9 { get; set; }

        /// <summary>
        /// Gets or sets the zweck10.
        /// </summary>
        /// <value>
        /// The zweck10.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck10 { get; set; }

        /// <summary>
        /// Gets or sets the zweck11.
        /// </summary>
        /// <value>
        /// The zweck11.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck11 { get; set; }

        /// <summary>
        /// Gets or sets the zweck12.
        /// </summary>
        /// <value>
        /// The zweck12.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck12 { get; set; }

        /// <summary>
        /// Gets or sets the zweck13.
        /// </summary>
        /// <value>
        /// The zweck13.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck13 { get; set; }

        /// <summary>
        /// Gets or sets the zweck14.
        /// </summary>
        /// <value>
        /// The zweck14.
        /// </value>
        [MaxLength(27, 0)]
        string Zweck14 { get; set; }

        /// <summary>
        /// Gets or sets the WKZ.
        /// </summary>
        /// <value>
        /// The WKZ.
        /// </value>
        [MaxLength(3, 0)]
        string WKZ { get; set; }

        /// <summary>
        /// Gets or sets the betrag.
        /// </summary>
        /// <value>
        /// The betrag.
        /// </value>
        [MaxLength(12, 2)]
        decimal? Betrag { get; set; }

        /// <summary>
        /// Gets or sets the beginn.
        /// </summary>
        /// <value>
        /// The beginn.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? Beginn { get; set; }

        /// <summary>
        /// Gets or sets the ende.
        /// </summary>
        /// <value>
        /// The ende.
        /// </value>
        [MaxLength(8, 0)]
        DateTime? Ende { get; set; }

        /// <summary>
        /// Gets or sets the turnus.
        /// </summary>
        /// <value>
        /// The turnus.
        /// </value>
        [MaxLength(5, 0)]
        string Turnus { get; set; }

        /// <summary>
        /// Gets or sets the TXT schl.
        /// </summary>
        /// <value>
        /// The TXT schl.
        /// </value>
        [MaxLength(3, 0)]
        string TxtSchl { get; set; }

        /// <summary>
        /// Gets or sets the brutto.
        /// </summary>
        /// <value>
        /// The brutto.
        /// </value>
        [MaxLength(12, 2)]
        decimal? Brutto { get; set; }

        /// <summary>
        /// Gets or sets the skontopro.
        /// </summary>
        /// <value>
        /// The skontopro.
        /// </value>
        [MaxLength(4, 2)]
        decimal? Skontopro { get; set; }

        /// <summary>
        /// Gets or sets the skontoabs.
        /// </summary>
        /// <value>
        /// The skontoabs.
        /// </value>
        [MaxLength(12, 2)]
        decimal? Skontoabs { get; set; }

        /// <summary>
        /// Gets or sets the beleg nr.
        /// </summary>
        /// <value>
        /// The beleg nr.
        /// </value>
        [MaxLength(14, 0)]
        string BelegNr { get; set; }

        /// <summary>
        /// Gets or sets the fibu.
        /// </summary>
        /// <value>
        /// The fibu.
        /// </value>
        [MaxLength(10, 0)]
        string Fibu { get; set; }

        /// <summary>
        /// Gets or sets themwstpro.
        /// </summary>
        /// <value>
        /// The mwstpro.
        /// </value>
        [MaxLength(4, 2)]
        decimal? Mwstpro { get; set; }

        /// <summary>
        /// Gets or sets the mwstabs.
        /// </summary>
        /// <value>
        /// The mwstabs.
        /// </value>
        [MaxLength(12, 2)]
        decimal? Mwstabs { get; set; }

        /// <summary>
        /// Gets or sets the kategorie.
        /// </summary>
        /// <value>
        /// The kategorie.
        /// </value>
        [MaxLength(15, 0)]
        string Kategorie { get; set; }

        /// <summary>
        /// Gets or sets the k kategorie.
        /// </summary>
        /// <value>
        /// The k kategorie.
        /// </value>
        [MaxLength(15, 0)]
        string UKategorie { get; set; }

        /// <summary>
        /// Gets or sets the chk beginn.
        /// </summary>
        /// <value>
        /// The chk beginn.
        /// </value>
        [MaxLength(1, 0)]
        bool? Chk_Beginn { get; set; }

        /// <summary>
        /// Gets or sets the verw schl.
        /// </summary>
        /// <value>
        /// The verw schl.
        /// </value>
        [MaxLength(4, 0)]
        string VerwSchl { get; set; }

        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        /// <value>
        /// The reference.
        /// </value>
        [MaxLength(35, 0)]
        string Referenz { get; set; }

        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        /// <value>
        /// The alias.
        /// </value>
        [MaxLength(35, 0)]
        string AAlias { get; set; }

        /// <summary>
        /// Gets or sets the _ abw knd.
        /// </summary>
        /// <value>
        /// The _ abw knd.
        /// </value>
        [MaxLength(35, 0)]
        string abweichKnd { get; set; }

        /// <summary>
        /// Gets the group.
        /// </summary>
        /// <value>
        /// The group.
        /// </value>
        string Gruppe { get; }


        /// <summary>
        /// Gets the text schl bezeichnung.
        /// </summary>
        /// <value>
        /// The text schl bezeichnung.
        /// </value>
        string TxtSchlBezeichnung { get; }

        /// <summary>
        /// Gets or sets the end2end refs default items.
        /// </summary>
        /// <value>
        /// The end2end refs default items.
        /// </value>
        ObservableCollection<string> End2EndRefs { get; set; }

        /// <summary>
        /// Gets or sets the verw schl text.
        /// </summary>
        /// <value>
        /// The verw schl text.
        /// </value>
        string VerwSchlText { get; set; }

        /// <summary>
        /// Gets the turnus text.
        /// </summary>
        /// <value>
        /// The turnus text.
        /// </value>
        string TurnusText { get; }

        /// <summary>
        /// Gets the faellig.
        /// </summary>
        /// <value>
        /// The faellig.
        /// </value>
        DateTime? Faellig { get; }

        /// <summary>
        /// Gets the purpose.
        /// </summary>
        /// <value>
        /// The purpose.
        /// </value>
        string Purpose { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is kateory visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is kateory visible; otherwise, <c>false</c>.
        /// </value>
        bool IsKategoryVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is fibu visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is fibu visible; otherwise, <c>false</c>.
        /// </value>
        bool IsFibuVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is skonto visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is skonto visible; otherwise, <c>false</c>.
        /// </value>
        bool IsSkontoVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is abw knd visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is abw knd visible; otherwise, <c>false</c>.
        /// </value>
        bool IsAbwKndVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is beleg nr visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is beleg nr visible; otherwise, <c>false</c>.
        /// </value>
        bool IsBelegNrVisible { get; set; }
    }
}
