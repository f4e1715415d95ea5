/*
 * Edits the maintenance mode settings: an active flag and a begin and end time, all kept in the
 * "WARTUNGSMODUS" section of the ProfiCash configuration file. The constructor loads nothing, so
 * InitFromModel must be called to fill the properties before they are shown. SpeichernCommand
 * writes them back through SaveMaintenanceSettings, and CloseCommand closes the view.
 */
using System;
using System.Windows.Input;

using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;


namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IMaintenanceModeViewModel), IoCInstantiationType.Transient)]
    public class MaintenanceModeViewModel : DockingViewModel, IMaintenanceModeViewModel
    {
        private ICommand speichernCommand;
        private ICommand closeCommand;
        private bool isMaintenanceModeActivated;
        private DateTime beginDateTime;
        private DateTime endDateTime;

        /// <summary>
        /// Creates the command on first access and returns the same instance afterwards, so
        /// bindings keep one command object.
        /// </summary>
        public ICommand SpeichernCommand => this.speichernCommand ?? (this.speichernCommand = new DelegateCommand(SaveMaintenanceSettings, CanSaveMaintenanceSettings));

        public ICommand CloseCommand => this.closeCommand ?? (this.closeCommand = new DelegateCommand(() => { Close(); }));

        public bool IsMaintenanceModeActivated
        {
            get
            {
                return this.isMaintenanceModeActivated;
            }
            set
            {
                this.Set(ref this.isMaintenanceModeActivated, value);
            }
        }

        public DateTime Beginn
        {
            get
            {
                return this.beginDateTime;
            }
            set
            {
                this.Set(ref this.beginDateTime, value);
            }
        }

        public DateTime Ende
        {
            get
            {
                return this.endDateTime;
            }
            set
            {
                this.Set(ref this.endDateTime, value);
            }
        }

        public MaintenanceModeViewModel() : base(Guid.Empty, Captions.BackstageButton_MaintenanceMode)
        {

        }

        /// <summary>
        /// Reads all three keys from the configuration service; the parameter is not used in the
        /// body.
        /// </summary>
        public void InitFromModel(string t = "")
        {
            var cfgSection = "WARTUNGSMODUS";
            var configurationService = IoC.Get<IConfigurationService>();
            // The flag is stored as an integer and any value above zero counts as active, so 1 or
            // 2 turns it on and 0 or a negative value turns it off.
            this.IsMaintenanceModeActivated = configurationService.GetValue<int>("aktiv", cfgSection, ConfigFile.ProfiCash) > 0;
            this.Beginn = configurationService.GetValue<DateTime>("beginn", cfgSection, ConfigFile.ProfiCash);
            // An unset begin, one equal to default(DateTime), falls back to the current time. Ende
            // gets no such fallback and can remain at default.
            if (this.Beginn == default)
            {
                this.Beginn = DateTime.Now;
            }
            this.Ende = configurationService.GetValue<DateTime>("ende", cfgSection, ConfigFile.ProfiCash);
        }

        public void SaveMaintenanceSettings()
        {
            
            var cfgSection = "WARTUNGSMODUS";
            var configurationService = IoC.Get<IConfigurationService>();
            // Stores true as 1 and false as 0, which matches the "> 0" test used when reading.
            configurationService.SetValue("aktiv", this.IsMaintenanceModeActivated ? 1 : 0, cfgSection, ConfigFile.ProfiCash);
            configurationService.SetValue("beginn", this.Beginn, cfgSection, ConfigFile.ProfiCash);
            configurationService.SetValue("ende", this.Ende, cfgSection, ConfigFile.ProfiCash);
        }

        /// <summary>
        /// Always returns true, so the save command is never disabled.
        /// </summary>
        public bool CanSaveMaintenanceSettings()
        {
            return true;
        }
    }
}
