/*
 * Lets the user pick a printer from the local and connected print queues and stores the choice in
 * the application settings. InitPrinters fills PrinterList and preselects an entry: first the
 * saved printer by full name, else a printer whose name contains "PDF", else the first one. If the
 * saved printer is no longer present, a placeholder entry marked as unavailable is added and
 * selected. OK writes the chosen full name, saves the settings and raises a global
 * "PrinterSettings" notification so that other parts can react.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IPrintSettingsDialogViewModel), IoCInstantiationType.InstancePerDependency)]
    public class PrintSettingsDialogViewModel : DockingViewModel, IPrintSettingsDialogViewModel
    {
        private PrinterItem currentItem;
        private IGlobalChangeNotifyRegistry notify;

        public PrintSettingsDialogViewModel() : base(Guid.NewGuid(), string.Empty, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            
            // Resolved once here and used by OK to broadcast the change.
            notify= IoC.Get<IGlobalChangeNotifyRegistry>();
        }

        
        /// <summary>
        /// Set to true by InitPrinters only when at least one printer was found. If enumeration
        /// fails, it keeps its previous value.
        /// </summary>
        public bool CanSave { get; set; }

        public PrinterItem CurrentItem
        {
            get { return currentItem; }
            set
            {
                currentItem = value;
                RaisePropertyChanged(() => CurrentItem);
            }
        }

        public ObservableCollection<PrinterItem> PrinterList { get; set; } = new ObservableCollection<PrinterItem>();

        /// <summary>
        /// Expects a fresh instance, because printers are appended to PrinterList without clearing
        /// it.
        /// </summary>
        public void InitPrinters()
        {
            // Get the collection of available print queues.
            PrintQueueCollection mySelectedColl;
            EnumeratedPrintQueueTypes[] myEnumerationConnections = new EnumeratedPrintQueueTypes[]
            {
                EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections
            };
            try
            {
                // An enumeration error is shown as a message and the method returns at once,
                // leaving the list empty and CurrentItem unset.
                PrintServer pServer = new PrintServer();
                mySelectedColl = pServer.GetPrintQueues(myEnumerationConnections);
            }
            catch (Exception e)
            {
                var text=$"Die Drucker-Konfiguration des Rechners meldet einen Fehler.\nMöglicherweise ist kein Standard-Drucker eingestellt.\nEin Neustart des Rechners könnte das Problem beheben.\n\n{e.Message}";
                 IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(text);
                return;
            }
            
            foreach (PrintQueue pri in mySelectedColl)
            {
                PrintQueueAttributes priA = pri.QueueAttributes;
                string priStatus = pri.QueueStatus.ToString();
                PrintJobSettings priSettings = pri.CurrentJobSettings;
                PrinterList.Add(new PrinterItem
                {
                    Name = pri.Name,
                    IsServerPrinter = pri.IsShared,
                    ServerName = pri.HostingPrintServer?.Name,
                    FullName = pri.FullName,
                });
            }

            CanSave = false;

            if (PrinterList.Count > 0)
            {
                CanSave = true;
                // The setting holds a printer's full name, and the match below compares it with
                // FullName.
                string fromSetting = Properties.Settings.Default.PrinterSettingsControlList;
                if (!string.IsNullOrWhiteSpace(fromSetting))
                {
                    var item = PrinterList.FirstOrDefault(x => x.FullName == fromSetting);
                    if (item == null)
                    {
                        // The saved printer is missing. A placeholder named after the saved value,
                        // with server "-", is added and selected, so the saved choice stays
                        // visible rather than being replaced.
                        CurrentItem = new PrinterItem
                        {
                            Name = fromSetting,
                            FullName = fromSetting,
                            Description = "Drucker ist nicht verfügbar",
                            ServerName = "-"

                        };
                        PrinterList.Add(CurrentItem);
                        return;
                    }
                    CurrentItem = item;
                    return;
                }

                // The PDF match is case-sensitive and takes the first such printer in queue order,
                // falling back to the first printer in the list.
                CurrentItem = PrinterList.FirstOrDefault(x => x.Name.Contains("PDF"));
                if (CurrentItem == null)
                {
                    CurrentItem = PrinterList[0];
                }
            }
        }

        protected override void ExecuteOkCommand()
        {
            // Requires CurrentItem to be set, which InitPrinters does whenever at least one
            // printer was found. Choosing the placeholder saves the same name again.
            Properties.Settings.Default.PrinterSettingsControlList = CurrentItem.FullName;
            Properties.Settings.Default.Save();
            notify.RaisePropertyChanged("hint", null, "PrinterSettings", "");
            Close();
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }

    }
}
