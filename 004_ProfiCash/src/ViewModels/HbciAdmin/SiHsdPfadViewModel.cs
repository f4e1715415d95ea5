/*
 * Manages the directory for security files. The constructor loads the current directory from
 * IUserService and remembers it as oldDir. Each change of HsdPfad re-checks it with
 * Directory.Exists, updates the warning and IsOkSiHsdPfad, and marks it unsaved. Three save
 * methods share keyDirSaved. SaveKeyDir119 passes the path to a caller's function, SaveKeyDir
 * writes it to the user service, and SaveOrRecoverKeyDir falls back to oldDir. The first two show
 * a warning box for an invalid path.
 */
using IoC = Caliburn.Micro.IoC;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.ViewModels.Base;
using System.Windows;
using System.Windows.Input;
using System.IO;

namespace ProfiCash.ViewModels.HbciAdmin
{
    [IoCRegistration(typeof(ISiHsdPfadViewModel))]
    public class SiHsdPfadViewModel : PropertyChangedBase, ISiHsdPfadViewModel
    {
        private IUserService userService;

        private string oldDir;

        private string hsdPfad;
        /// <summary>
        /// checkKeyDir runs only when Set returns true, so assigning the same path again does not
        /// mark it unsaved.
        /// </summary>
        public string HsdPfad { get => hsdPfad; set { if (Set(ref hsdPfad, value)) { checkKeyDir(); } } }

        private string dialogMessage;
        public string DialogMessage { get => dialogMessage; set => Set(ref dialogMessage, value); }

        /// <summary>
        /// Starts true because the constructor writes the hsdPfad field directly. The loaded
        /// directory therefore counts as saved and is not tested against the disk.
        /// </summary>
        private bool keyDirSaved = true;
        private bool isOkSiHsdPfad;
        public bool IsOkSiHsdPfad { get => isOkSiHsdPfad; set { Set(ref isOkSiHsdPfad, value); } }

        /// <summary>
        /// Allgemeine Warnung ausgeben
        /// </summary>
        private string warningText;
        /// <summary>
        /// Allgemeine Warnung ausgeben
        /// </summary>
        public string WarningText
        {
            get { return warningText; }
            set { Set(ref warningText, value); }
        }
        /// <summary>
        /// Allgemeine Warnung aktiv
        /// </summary>
        private bool waringEnabled;
        /// <summary>
        /// Allgemeine Warnung aktiv
        /// </summary>
        public bool WaringEnabled
        {
            get { return waringEnabled; }
            set { Set(ref waringEnabled, value); }
        }

        #region Konstruktor
        public SiHsdPfadViewModel()
        {
            userService = IoC.Get<IUserService>();
            // Called here with null, and its result is taken as the current directory.
            hsdPfad = userService.UserKeyDir(null);
            oldDir= hsdPfad;
            // A null path makes the comparison false, as does an empty one. A non-empty path
            // counts as OK without an existence check.
            if (hsdPfad?.Length > 0)
                IsOkSiHsdPfad = true;
            else
                IsOkSiHsdPfad = false;
        }
        #endregion

        #region OpenDirCommand
        public ICommand OpenDirCommand
        {
            get
            {
                return new DelegateCommand(
                    openDir,
                    () => { return true; });
            }
        }

        private void openDir()
        {
            IMainWindowViewModel viewModel = IoC.Get<IMainWindowViewModel>();
            if (!(viewModel is null))
            {
                // The folder browser opens at the current path. A null result leaves HsdPfad
                // unchanged.
                string keyDir = viewModel.ShowFolderBrowserDialog(HsdPfad, "");
                // The path is upper-cased and assigned through the setter, which runs the
                // directory check.
                if (!(keyDir is null))
                    HsdPfad = keyDir.ToUpper();
            }
        }

        #endregion OpenDirCommand

        /// <summary>
        /// Prüft, ob Verzeichnis für Sicherheitsdateien gültig ist
        /// </summary>
        /// <returns>True, wenn das Verzeichnis existiert</returns>
        private bool checkKeyDir()
        {
            // Any check marks the path as unsaved, even a valid one. The save methods set the flag
            // again afterwards.
            keyDirSaved = false;
            // Directory.Exists returns false for null or empty paths, so those show the warning
            // too.
            if (!Directory.Exists(hsdPfad))
            {
                WarningText = "Das Verzeichnis ist ungültig";
                WaringEnabled = true;
                IsOkSiHsdPfad = false;
            }
            else
            {
                WarningText = "";
                WaringEnabled = false;
                IsOkSiHsdPfad = true;
            }
            return IsOkSiHsdPfad;
        }

        /// <summary>
        /// SiHsdPfad im 119 speichern
        /// </summary>
        /// <param name="hsdPfadSpeichern">Funktion zum Speichern des Pfads</param>
        /// <returns>Rückgabewert der Speicherfunktion, -1 bei ungültigem Verzeichnis</returns>
        public int SaveKeyDir119(System.Func<string, int> hsdPfadSpeichern)
        {
            // Returns 0 without calling the function when nothing is pending.
            if (keyDirSaved)
                return 0;
            else if (checkKeyDir())
            {
                int ret = hsdPfadSpeichern(hsdPfad);
                // Only a non-negative result counts as saved. A result of -2, for example, is
                // returned and leaves the path pending, so the next call tries again.
                keyDirSaved = (ret >= 0);
                return ret;
            }
            else
            {
                keyDirSaved = false;
                ShowWarningMessage();
                // -1 marks an invalid directory, after the warning box has been shown.
                return -1;
            }
        }

        /// <summary>
        /// SiHsdPfad speichern
        /// </summary>
        /// <returns>True, wenn gespeichert</returns>
        public bool SaveKeyDir()
        {
            if (keyDirSaved)
                return true;
            else if (checkKeyDir())
            {
                userService.UserKeyDir(hsdPfad);
                // Updating oldDir makes this path the fallback for SaveOrRecoverKeyDir.
                oldDir = hsdPfad;
                keyDirSaved = true;
                return true;
            }
            else
            {
                keyDirSaved = false;
                ShowWarningMessage();
                return false;
            }
        }
        /// <summary>
        /// Als Vorkehrung in der chiptan Variante
        /// </summary>
        /// <returns>Immer true</returns>
        public bool SaveOrRecoverKeyDir()
        {
            if (keyDirSaved)
                return true;
            else
            {
                // An invalid path is replaced by oldDir through the setter. oldDir is then stored
                // without a further check, so this method always ends as saved.
                if (!checkKeyDir())
                    HsdPfad = oldDir;
                userService.UserKeyDir(hsdPfad);
                oldDir = hsdPfad;
                keyDirSaved = true;
                return true;
            }
        }

        public void ShowWarningMessage()
        {
            // The message names the rejected path.
            string message = string.Format("Das Verzeichnis {0} ist ungültig!", hsdPfad);
            RequestBox("Verzeichnis der Sicherheitsdateien", message);
        }


        /// <summary>
        /// Abfrage-Feld starten
        /// </summary>
        /// <param name="title">Titel des Feldes</param>
        /// <param name="text">Text des Feldes</param>
        /// <returns>True, wenn OK, false, wenn andere Taste</returns>
        private bool RequestBox(string title, string text)
        {
            MessageBoxResult result = IoC.Get<IMainWindowViewModel>().ShowMessageBox(text, title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);
            // Returns true only when the box result is OK.
            return (result == MessageBoxResult.OK);
        }
    }
}
