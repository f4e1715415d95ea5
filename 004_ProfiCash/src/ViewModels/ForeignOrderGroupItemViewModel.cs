using Caliburn.Micro;
using DevExpress.Xpf.CodeView;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IForeignOrderGroupItemViewModel), IoCInstantiationType.PerRequest)]
    public class ForeignOrderGroupItemViewModel : BaseItemViewModel<IForeignOrderGroup>, IForeignOrderGroupItemViewModel
    {
        /// <summary>
        /// Contains the selected turnus item.
        /// </summary>
        private IText selectedTurnus;

        /// <summary>
        /// Contains the selected art item.
        /// </summary>
        private IText selectedArt;

        /// <summary>
        /// Contains the selected weisungsschluessel item.
        /// </summary>
        private IText selectedWeisungsschluessel;

        /// <summary>
        /// Contains the selected entgelt item.
        /// </summary>
        private IText selectedEntgelt;

        /// <summary>
        /// Contains the list of art-items.
        /// </summary>
        private ObservableCollection<IText> artList;

        /// <summary>
        /// Contains the list of turnus-items.
        /// </summary>
        private ObservableCollection<IText> turnusList;

        /// <summary>
        /// Contains the list of weisungsschluessel-items.
        /// </summary>
        private ObservableCollection<IText> weisungsschluesselList;

        /// <summary>
        /// Contains the list of entgelt-items.
        /// </summary>
        private ObservableCollection<IText> entgeltList;

        /// <summary>
        /// Display text passed to GetNullObject for the placeholder entry.
        /// </summary>
        private readonly string nullText = "nicht verwenden";

        /// <summary>
        /// Default ctor.
        /// </summary>
        public ForeignOrderGroupItemViewModel()
        {
        }


        /// <summary>
        /// Gets or sets the model's nr.
        /// </summary>
        [Required()]
        [MaxLength(3)]
        public new int? Nr
        {
            get
            {
                return this.DataStore.Model?.Nr;
            }

            set
            {
                // Writes are skipped when no model is loaded or the value is unchanged, so SetData
                // only runs for real changes.
                if (this.DataStore.Model != null && !object.Equals(this.DataStore.Model.Nr, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Nr, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Name.
        /// </summary>
        [MaxLength(27)]
        public new string Name
        {
            get
            {
                return this.DataStore.Model?.Name;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Name, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Name, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Zweck1.
        /// </summary>
        [MaxLength(35)]
        public string Zweck1
        {
            get
            {
                return this.DataStore.Model?.Zweck1;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Zweck1, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck1, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Zweck2.
        /// </summary>
        [MaxLength(35)]
        public string Zweck2
        {
            get
            {
                return this.DataStore.Model?.Zweck2;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Zweck2, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck2, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Betrag.
        /// </summary>
        [MaxLength(12, 2)]
        public decimal? Betrag
        {
            get
            {
                return this.DataStore.Model?.Betrag;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Betrag, value))
                {
                    // The cap is checked before the write; a larger value is never stored. A null
                    // value (a cleared field) is written without the message; the model keeps 0.
                    if (value == null || value <= 9999999999)
                    {
                        this.DataStore.SetData(this, () => this.DataStore.Model.Betrag, value);
                    }
                    else
                    {
                        IoC.Get<IMainWindowViewModel>().ShowMessageBox($"Achtung: Beträge über 9.999.999.999,00 sind nicht zulässig.", Captions.Mnd_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                        // Assigning through the property re-enters this setter with 0, which
                        // passes the cap and is stored, so the model holds 0 rather than the
                        // rejected amount.
                        Betrag = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Beginn.
        /// </summary>
        [MaxLength(8)]
        public DateTime? Beginn
        {
            get
            {
                return this.DataStore.Model?.Beginn;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Beginn, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Beginn, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Ende.
        /// </summary>
        [MaxLength(8)]
        public DateTime? Ende
        {
            get
            {
                return this.DataStore.Model?.Ende;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Ende, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Ende, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Turnus.
        /// </summary>
        [MaxLength(5)]
        public string Turnus
        {
            get
            {
                return this.DataStore.Model?.Turnus;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Turnus, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Turnus, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Art.
        /// </summary>
        [MaxLength(35)]
        public string Art
        {
            get
            {
                return this.DataStore.Model?.Art;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Art, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Art, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's Gebzul.
        /// </summary>
        [MaxLength(35)]
        public string Gebzul
        {
            get
            {
                return this.DataStore.Model?.Gebzul;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.Gebzul, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Gebzul, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's W1.
        /// </summary>
        [MaxLength(2)]
        public int? W1
        {
            get
            {
                return this.DataStore.Model?.W1;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.W1, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.W1, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model's BelegNr.
        /// </summary>
        [MaxLength(14)]
        public string BelegNr
        {
            get
            {
                return this.DataStore.Model?.BelegNr;
            }

            set
            {
                if (this.DataStore.Model != null
                    && !object.Equals(this.DataStore.Model?.BelegNr, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.BelegNr, value);
                }
            }
        }

        /// <summary>
        /// Gets the list of art-items.
        /// </summary>
        public ObservableCollection<IText> ArtList
        {
            get
            {
                return artList ?? (artList = new ObservableCollection<IText>());
            }
        }

        /// <summary>
        /// Gets or sets the selected item in <see cref="ArtList"/>.
        /// </summary>
        public IText SelectedArt
        {
            get
            {
                return this.selectedArt;
            }

            set
            {
                this.selectedArt = value;

                if (this.selectedArt != null)
                {
                    // A null selection leaves Art unchanged in the model.
                    this.Art = this.selectedArt.KeyField;
                }

                // Runs even when the selection is null, so clearing Art still rebuilds the
                // instruction key list and may reselect W1.
                SetupWeisungschluessel();
            }
        }

        /// <summary>
        /// Gets the list of turnu items.
        /// </summary>
        public ObservableCollection<IText> TurnusList
        {
            get
            {
                return turnusList ?? (turnusList = new ObservableCollection<IText>());
            }
        }

        /// <summary>
        /// Gets or sets the selected item in <see cref="TurnusList"/>.
        /// </summary>
        public IText SelectedTurnus
        {
            get
            {
                return this.selectedTurnus;
            }

            set
            {
                this.selectedTurnus = value;

                if (this.selectedTurnus != null)
                {
                    this.Turnus = this.selectedTurnus.KeyField;
                }
            }
        }

        /// <summary>
        /// Gets the list of weisungsschluessel items.
        /// </summary>
        public ObservableCollection<IText> WeisungsschluesselList
        {
            get
            {
                return weisungsschluesselList ?? (weisungsschluesselList = new ObservableCollection<IText>());
            }
        }

        /// <summary>
        /// Gets or sets the selected item in <see cref="WeisungsschluesselList"/>.
        /// </summary>
        public IText SelectedWeisungsschluessel
        {
            get
            {
                return this.selectedWeisungsschluessel;
            }

            set
            {
                this.selectedWeisungsschluessel = value;

                if (this.selectedWeisungsschluessel != null)
                {
                    // Throws if the key is not numeric; W1 is stored as an int parsed from the key
                    // text.
                    this.W1 = int.Parse(this.SelectedWeisungsschluessel.KeyField);
                }

                // The only selection setter that raises change notification, so the view sees a
                // selection replaced from code in SetupWeisungschluessel.
                RaisePropertyChanged(() => this.SelectedWeisungsschluessel);
            }
        }


        /// <summary>
        /// Gets the list of gebzul items.
        /// </summary>
        public ObservableCollection<IText> EntgeltList
        {
            get
            {
                return entgeltList ?? (entgeltList = new ObservableCollection<IText>());
            }
        }

        /// <summary>
        /// Gets or sets the selected item in <see cref="EntgeltList"/>.
        /// </summary>
        public IText SelectedEntgelt
        {
            get
            {
                return this.selectedEntgelt;
            }

            set
            {
                this.selectedEntgelt = value;

                if (this.selectedEntgelt != null)
                {
                    this.Gebzul = this.selectedEntgelt.KeyField;
                }
            }
        }

        #region Base Implementation

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="closeAfterSave">Indicates, whether the containing form should be closed after the save.</param>
        public override bool Save(bool closeAfterSave)
        {
            // A null Nr compares false here and passes this check; only zero and negative values
            // are rejected.
            if (Nr <= 0)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBox($"Gruppen-Nr. muss größer Null sein!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);

                return false;
            }

            var service = IoC.Get<IForeignOrderGroupService>();

            // Base save runs only after the service update succeeds, so a failed update keeps the
            // form open and shows the error instead.
            if (service.Update(this.DataStore.Model))
            {
                return base.Save(closeAfterSave);
            }

            IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
            return false;
        }

        /// <summary>
        /// Initializes the view with the given model.
        /// </summary>
        /// <param name="model">The model, from which the view is to be initialized.</param>
        public override void InitFromModel(IForeignOrderGroup model)
        {
            base.InitFromModel(model);

            var textService = IoC.Get<ITextService>();

            // The null object is fetched but never added to any list here.
            var nullObject = textService.GetNullObject(nullText);

            int length = 2;

            this.ArtList.AddRange(textService.GetByNr(19000, length));

            // Entry "13" is removed before the stored Art is matched, so a model with Art "13"
            // starts with no selection.
            RemoveEntryForKey(ArtList, "13");

            // Selecting Art already rebuilds the instruction key list and selects W1 through
            // SetupWeisungschluessel.
            SelectedArt = ArtList.FirstOrDefault(x => x.KeyField == DataStore.Model.Art);

            length = 2;

            // Clears and fills the list again after the Art selection above; the Art "11"
            // filtering is applied again by SetupWeisungschluessel before the selection below.
            this.WeisungsschluesselList.Clear();
            this.WeisungsschluesselList.AddRange(textService.GetByNr(22000, length));

            RemoveEntryForKey(WeisungsschluesselList, "13");
            RemoveEntryForKey(WeisungsschluesselList, "14");
            SetupWeisungschluessel();

            // Unlike SetupWeisungschluessel there is no fallback: when W1 matches nothing the
            // selection becomes null and W1 stays unchanged.
            SelectedWeisungsschluessel = WeisungsschluesselList.FirstOrDefault(x => int.Parse(x.KeyField) == DataStore.Model.W1);

            var pos = 6;
            length = 2;

            // Entgelt items are read from position 6 with length 2 of text number 19030, while the
            // other lists use GetByNr.
            this.EntgeltList.AddRange(textService.GetByNrFromPos(19030, pos, length));

            SelectedEntgelt = this.EntgeltList.FirstOrDefault(x => x.KeyField == DataStore.Model.Gebzul);

            length = 5;

            this.TurnusList.AddRange(textService.GetByNr(10000, length));

            // A stored Turnus may hold either a full 5-character key or a 2-character key; other
            // lengths leave the selection as it was.
            if (string.IsNullOrEmpty(DataStore.Model.Turnus))
            {
                SelectedTurnus = null;
            }
            else if (DataStore.Model.Turnus.Length == 5)
            {
                this.SelectedTurnus = this.TurnusList.FirstOrDefault(x => x.KeyField == this.DataStore.Model.Turnus?.Substring(0, 5));
            }
            else if (DataStore.Model.Turnus.Length == 2)
            {
                // A 2-character value matches the first list entry whose key starts with it, so
                // several 5-character keys sharing a prefix resolve to the first one. Keys shorter
                // than 2 characters make Substring throw.
                this.SelectedTurnus = this.TurnusList.FirstOrDefault(x => x.KeyField.Substring(0, 2) == this.DataStore.Model.Turnus?.Substring(0, 2));
            }
        }

        /// <summary>
        /// Rebuilds the instruction key list from scratch on every Art change, so removals from an
        /// earlier Art do not carry over.
        /// </summary>
        private void SetupWeisungschluessel()
        { 
            int length;
            ITextService textService = IoC.Get<ITextService>();
            length = 2;
            // Clearing first keeps repeated calls from appending duplicate entries.
            WeisungsschluesselList.Clear();
            WeisungsschluesselList.AddRange(textService.GetByNr(22000, length));
            RemoveEntryForKey(WeisungsschluesselList, "13");
            RemoveEntryForKey(WeisungsschluesselList, "14");

            // For Art "11" six further keys are dropped, so only the remaining instruction keys
            // can be chosen with that order type.
            if (SelectedArt != null && SelectedArt.KeyField == "11")
            {
                RemoveEntryForKey(WeisungsschluesselList, "02");
                RemoveEntryForKey(WeisungsschluesselList, "04");
                RemoveEntryForKey(WeisungsschluesselList, "06");
                RemoveEntryForKey(WeisungsschluesselList, "07");
                RemoveEntryForKey(WeisungsschluesselList, "09");
                RemoveEntryForKey(WeisungsschluesselList, "10");
            }

            // int.Parse throws on a non-numeric key, so every Weisungsschluessel key must be
            // numeric.
            IText findResult = WeisungsschluesselList.FirstOrDefault(x => int.Parse(x.KeyField) == DataStore.Model.W1);
            // When the stored W1 is not in the filtered list, the last remaining entry is selected
            // instead, which writes its key into W1 through the setter. An empty list selects null
            // and leaves W1 as it was.
            SelectedWeisungsschluessel = findResult ?? WeisungsschluesselList.LastOrDefault();
        }

        public void RemoveEntryForKey(ObservableCollection<IText> list, string key)
        {
            // Matches by prefix, not equality, and removes only the first match. Key "1" would
            // remove the first entry starting with "1"; a missing key leaves the list unchanged.
            IText itemToRemove = list.FirstOrDefault(i => i.KeyField.StartsWith(key));
            if (itemToRemove != null)
                list.Remove(itemToRemove);
        }

        #endregion Base Implementation

    }

}
