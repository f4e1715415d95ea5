/*
 * Edits one category and subcategory pair held in DataStore.Model, either as a normal save or as a
 * mass change. A normal save writes the model through ICategoryService before the base save runs.
 * A mass change calls the native database on a background task to replace the original pair with
 * the new values. It then saves, makes the new values the originals and asks the parent editor to
 * refresh. IsMassChangeMode and the originals should be set before InitFromModel, which uses the
 * mode to choose the button layout.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ICategoryItemViewModel), IoCInstantiationType.PerResolve)]
    public class CategoryItemViewModel : BaseItemViewModel<ICategory>, ICategoryItemViewModel
    {

        #region Fields 
        /// <summary>
        /// Read only in InitFromModel, so changing it afterwards leaves the buttons as they were.
        /// </summary>
        private bool isMassChangeMode;
        private ICommand massChangeCommand;
        // original Values
        public string originalKategorie = "";
        public string originalUKategorie = "";

        #endregion fields

        #region Constructor


        public CategoryItemViewModel()
        {
        }

        #endregion

        #region Properties



        /// <summary>
        /// Arrangement of buttons on the form at MassChange
        /// </summary>
        public Ask5Button ButtonMassChange { get; } = new Ask5Button();


        public Ask5Button ButtonChangeOrSave { get; } = new Ask5Button();


        /// <inheritdoc />
        public string Kategorie
        {
            get { return DataStore.Model?.Kategorie; }
            set
            {
                // With no model loaded the setter does nothing, and SetData is reached only when
                // the value actually differs.
                if (DataStore.Model != null)
                {
                    if (!object.Equals(DataStore.Model?.Kategorie, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Kategorie, value);
                    }
                }
            }
        }


        public string OriginalKategorie
        {
            get { return originalKategorie; }
            set
            {
                originalKategorie = value;
            }
        }



        public string OriginalUKategorie
        {
            get { return originalUKategorie; }
            set
            {
                originalUKategorie = value;
            }
        }



        public bool IsMassChangeMode
        {
            get { return isMassChangeMode; }
            set
            {
                isMassChangeMode = value;
            }
        }


        /// <inheritdoc />
        public string UKategorie
        {
            get { return DataStore.Model?.UKategorie; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!object.Equals(DataStore.Model?.UKategorie, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.UKategorie, value);
                    }
                }
            }
        }



        public ICommand MassChangeCommand
        {
            get
            {
                // Created on first access and kept; the command can always execute.
                return massChangeCommand ?? (massChangeCommand = new DelegateCommand(DoMassChange, () => true));
            }
        }
        #endregion properties

        #region Methods



        /// <summary>
        /// The category service must succeed before base.Save runs; on failure the database error
        /// message is shown and false is returned, so closeAfterSave has no effect.
        /// </summary>
        public override bool Save(bool closeAfterSave)
        {
            var categoryService = IoC.Get<ICategoryService>();
            bool result = categoryService.UpdateCat(DataStore.Model);
            if (result)
            {
                return base.Save(closeAfterSave);
            }
            else
            {
                IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
            }
            return false;
        }




        /// <inheritdoc />
        public override void InitFromModel(ICategory model)
        {
            base.InitFromModel(model);

            // Mass mode shows only ButtonMassChange, and normal mode shows only ButtonChangeOrSave
            // with the save caption.
            if (IsMassChangeMode)
            {
                ButtonChangeOrSave.Label = Captions.Mass_Change_CHANGE;
                ButtonMassChange.Visible = true;
                ButtonChangeOrSave.Visible = false;
            }
            else
            {
                ButtonChangeOrSave.Label = Captions.Mass_Change_SAVE;
                ButtonChangeOrSave.Visible = true;
                ButtonMassChange.Visible = false;
            }

        }


        private async void DoMassChange()
        {

            // Without pending edits nothing runs, so the originals stay unchanged.
            if (HasChanges)
            {
                // The native calls run on a thread pool thread, and the lines after this await
                // continue only after the task completes.
                await Task.Run(() =>
                {
                    var Handele = IntPtr.Zero;
                    DatabaseNative.CDatabaseNative database = new DatabaseNative.CDatabaseNative();
                    // dlg_create fills the handle; the change runs only when it returns 1, and the
                    // handle is destroyed right after.
                    if (1 == database.dlg_create(ref Handele, 161))
                    {
                        // Old pair first, new pair second.
                        database.change_kategorien(Handele, OriginalKategorie.AsCString(), OriginalUKategorie.AsCString(), Kategorie.AsCString(0), UKategorie.AsCString(0));
                        database.dlg_destroy(Handele);
                    }
                });

                // The originals are updated only after the save, so they reflect the stored
                // values; the parent must be a CategoryEditorViewModel or the cast throws.
                base.Save(true);
                OriginalKategorie = Kategorie;
                OriginalUKategorie = UKategorie;
                ((CategoryEditorViewModel)this.Parent).RefreshAndSetSelectedItem(this);
            }
        }
 
        #endregion methods
    }
}
