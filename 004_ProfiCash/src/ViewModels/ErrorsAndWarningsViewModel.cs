/*
 * Gathers errors and warnings as small item view models in an observable collection and shows them
 * in a docked panel or a dialog. Callers add entries with AddError or AddWarning, can query
 * IsEmpty and HasErrors, and then call ShowModal, which goes through the main window's view model.
 * Each entry picks its glyph from its error flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IErrorsAndWarningsViewModel), IoCInstantiationType.InstancePerResolve)]
    public class ErrorsAndWarningsViewModel : DockingViewModel, IErrorsAndWarningsViewModel
    {
        /// <summary>
        /// The parameterless constructor chains to the caption constructor using the standard
        /// errors-and-warnings caption.
        /// </summary>
        public ErrorsAndWarningsViewModel() : this(Captions.Caption_ErrorsAndWarnings) { }

        private ICommand closeCommand;

        /// <summary>
        /// The command is created on first access and the same instance is returned afterwards.
        /// </summary>
        public ICommand CloseCommand => closeCommand ??= new DelegateCommand(CloseWindow);

        public ObservableCollection<ItemViewModel> ErrorsAndWarnings { get; } = new();

        public ErrorsAndWarningsViewModel(string displayName)
            : base(Guid.NewGuid(), displayName, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal) { }

        public void AddError(string context, string text)
        {
            ErrorsAndWarnings.Add(new ItemViewModel(context, text, true));
        }

        public void AddWarning(string context, string text)
        {
            ErrorsAndWarnings.Add(new ItemViewModel(context, text, false));
        }

        public bool IsEmpty()
        {
            return ErrorsAndWarnings.Count == 0;
        }

        public bool HasErrors()
        {
            // This is true once any entry is an error; a collection holding only warnings gives
            // false.
            return ErrorsAndWarnings.FirstOrDefault(x => x.IsError) != null;
        }

        public void Clear()
        {
            ErrorsAndWarnings.Clear();
        }

        private void CloseWindow()
        {
            Close();
        }

        public void ShowModal()
        {
            // If there is no main window, or its DataContext is not an IMainWindowViewModel,
            // nothing is shown and no error is raised.
            if (Application.Current.MainWindow?.DataContext is IMainWindowViewModel mainWindow)
                mainWindow.ShowDialog(Captions.Caption_ErrorsAndWarnings, this, null);
        }

        public static void TestShow()
        {
            // This builds a sample with three errors and three warnings spread over three
            // contexts, then shows it as a dialog.
            var vm = new ErrorsAndWarningsViewModel(Captions.Caption_ErrorsAndWarnings);
            vm.AddError("ctx1", "text1");
            vm.AddError("ctx1", "text2");
            vm.AddError("ctx2", "text1");
            vm.AddWarning("ctx1", "text3");
            vm.AddWarning("ctx2", "text2");
            vm.AddWarning("ctx3", "text1");
            vm.ShowModal();
        }

        /// <summary>
        /// Every property has a private setter and is only assigned in the constructor, so an entry
        /// does not change once it has been created.
        /// </summary>
        public class ItemViewModel : PropertyChangedBase
        {
            public bool IsError { get; private set; }
            public string Context { get; private set; }
            public string Text { get; private set; }

            public ImageSource Glyph { get; private set; }

            public ItemViewModel(string context, string text, bool isError)
            {
                IsError = isError;
                Context = context;
                Text = text;
                // The error flag picks between the error and warning 32x32 images.
                Glyph = ImageHelper.Instance.GetImageSource(isError ? "Error_32x32.png" : "Warning_32x32.png");
            }
        }
    }
}
