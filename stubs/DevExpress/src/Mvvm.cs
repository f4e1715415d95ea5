// Stand-in for DevExpress MVVM (DevExpress.Mvvm and its sub-namespaces), written from the
// project's callers. WPF does not run here: these are the non-visual pieces that view-model logic
// runs through, and they do their work (commands run their delegates, the service container hands
// out registered services, POCO view models raise PropertyChanged).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public enum MessageButton
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
    }

    public enum MessageIcon
    {
        None,
        Question,
        Warning,
        Error,
        Information,
    }

    public enum MessageResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
    }

    public enum DialogButtonAlignment
    {
        Right,
    }

    public interface IMessageBoxService
    {
        MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult);
    }

    public static class MessageBoxServiceExtensions
    {
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult)
        {
            return service.Show(messageBoxText, caption, button, icon, defaultResult);
        }

        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon)
        {
            return service.Show(messageBoxText, caption, button, icon, MessageResult.None);
        }

        /// <summary>The same with the WPF message box types.</summary>
        public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            var result = service.Show(messageBoxText, caption, ToMessageButton(button), ToMessageIcon(icon), ToMessageResult(defaultResult));
            switch (result)
            {
                case MessageResult.OK:
                    return MessageBoxResult.OK;
                case MessageResult.Cancel:
                    return MessageBoxResult.Cancel;
                case MessageResult.Yes:
                    return MessageBoxResult.Yes;
                case MessageResult.No:
                    return MessageBoxResult.No;
                default:
                    return MessageBoxResult.None;
            }
        }

        public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return service.Show(messageBoxText, caption, button, icon, MessageBoxResult.None);
        }

        private static MessageButton ToMessageButton(MessageBoxButton button)
        {
            switch (button)
            {
                case MessageBoxButton.OKCancel:
                    return MessageButton.OKCancel;
                case MessageBoxButton.YesNo:
                    return MessageButton.YesNo;
                case MessageBoxButton.YesNoCancel:
                    return MessageButton.YesNoCancel;
                default:
                    return MessageButton.OK;
            }
        }

        private static MessageIcon ToMessageIcon(MessageBoxImage icon)
        {
            switch (icon)
            {
                case MessageBoxImage.Question:
                    return MessageIcon.Question;
                case MessageBoxImage.Warning:
                    return MessageIcon.Warning;
                case MessageBoxImage.Error:
                    return MessageIcon.Error;
                case MessageBoxImage.Information:
                    return MessageIcon.Information;
                default:
                    return MessageIcon.None;
            }
        }

        private static MessageResult ToMessageResult(MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.OK:
                    return MessageResult.OK;
                case MessageBoxResult.Cancel:
                    return MessageResult.Cancel;
                case MessageBoxResult.Yes:
                    return MessageResult.Yes;
                case MessageBoxResult.No:
                    return MessageResult.No;
                default:
                    return MessageResult.None;
            }
        }
    }

    /// <summary>Shows a dialog for a view model with the given buttons and answers the button chosen (null: none).</summary>
    public interface IDialogService
    {
        UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, object viewModel);
    }

    public static class DialogServiceExtensions
    {
        /// <summary>Shows the dialog with the buttons of a MessageButton and answers the result of the button chosen.</summary>
        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, object viewModel)
        {
            var commands = new List<UICommand>();
            switch (dialogButtons)
            {
                case MessageButton.OK:
                    commands.Add(new UICommand(MessageResult.OK, "OK", null, true, true));
                    break;
                case MessageButton.OKCancel:
                    commands.Add(new UICommand(MessageResult.OK, "OK", null, true, false));
                    commands.Add(new UICommand(MessageResult.Cancel, "Cancel", null, false, true));
                    break;
                case MessageButton.YesNo:
                    commands.Add(new UICommand(MessageResult.Yes, "Yes", null, true, false));
                    commands.Add(new UICommand(MessageResult.No, "No", null, false, true));
                    break;
                case MessageButton.YesNoCancel:
                    commands.Add(new UICommand(MessageResult.Yes, "Yes", null, true, false));
                    commands.Add(new UICommand(MessageResult.No, "No", null, false, false));
                    commands.Add(new UICommand(MessageResult.Cancel, "Cancel", null, false, true));
                    break;
            }
            var chosen = service.ShowDialog(commands, title, viewModel);
            return chosen?.Id is MessageResult result ? result : MessageResult.None;
        }
    }

    public interface ICurrentWindowService
    {
        void Activate();

        void Close();

        void Hide();

        void Show();
    }

    public interface IWizardService
    {
        void Navigate(string documentType, object viewModel, object parameter, object parentViewModel);
    }

    public interface ISupportParameter
    {
        object Parameter { get; set; }
    }

    public interface ISupportWizardNextCommand
    {
        bool CanGoForward { get; }

        void OnGoForward(CancelEventArgs e);
    }

    public interface ISupportWizardFinishCommand
    {
        bool CanFinish { get; }

        void OnFinish(CancelEventArgs e);
    }

    public interface ISupportWizardCancelCommand : ISupportServices
    {
        bool CanCancel { get; }

        void OnCancel(CancelEventArgs e);
    }

    public interface ISplashScreenViewModel
    {
    }

    public interface IFileInfo
    {
        string Name { get; }

        string DirectoryName { get; }
    }

    public static class FileInfoExtensions
    {
        public static string GetFullName(this IFileInfo fileInfo)
        {
            return fileInfo == null ? null : Path.Combine(fileInfo.DirectoryName ?? string.Empty, fileInfo.Name);
        }
    }

    public interface IOpenFileDialogService
    {
        string Title { get; set; }

        string Filter { get; set; }

        IFileInfo File { get; }

        bool ShowDialog(Action<CancelEventArgs> fileOK, IFileInfo file);
    }

    public static class OpenFileDialogServiceExtensions
    {
        public static bool ShowDialog(this IOpenFileDialogService service)
        {
            return service.ShowDialog(null, null);
        }

        public static string GetFullFileName(this IOpenFileDialogService service)
        {
            return service.File.GetFullName();
        }
    }

    public interface ISaveFileDialogService
    {
        string Title { get; set; }

        string Filter { get; set; }

        string DefaultExt { get; set; }

        IFileInfo File { get; }

        bool ShowDialog(Action<CancelEventArgs> fileOK, IFileInfo file);
    }

    public static class SaveFileDialogServiceExtensions
    {
        public static bool ShowDialog(this ISaveFileDialogService service)
        {
            return service.ShowDialog(null, null);
        }

        public static bool ShowDialog(ISaveFileDialogService service, Action<CancelEventArgs> fileOK, IFileInfo file)
        {
            return service.ShowDialog(fileOK, file);
        }

        public static string GetFullFileName(this ISaveFileDialogService service)
        {
            return service.File.GetFullName();
        }
    }

    public interface IFolderBrowserDialogService
    {
        string StartPath { get; set; }

        string ResultPath { get; }

        bool ShowDialog();
    }

    /// <summary>The property expressions of a view model, e.g. () => Name.</summary>
    public interface IPropertyExpressionEnumerable : IEnumerable<Expression<Func<object>>>
    {
    }

    /// <summary>Answers the validation error text of a property from its validation attributes.</summary>
    public static class IDataErrorInfoHelper
    {
        public static string GetErrorText(object owner, string propertyName)
        {
            var property = owner.GetType().GetProperty(propertyName);
            if (property == null)
            {
                return string.Empty;
            }
            var results = new List<ValidationResult>();
            var context = new ValidationContext(owner, null, null) { MemberName = propertyName };
            Validator.TryValidateProperty(property.GetValue(owner, null), context, results);
            return string.Join(Environment.NewLine, results.Select(r => r.ErrorMessage));
        }
    }

    public enum ServiceSearchMode
    {
        PreferLocal,
        PreferParents,
    }

    public interface IServiceContainer
    {
        T GetService<T>() where T : class;
        T GetService<T>(string key) where T : class;
        T GetService<T>(ServiceSearchMode searchMode) where T : class;
        T GetService<T>(string key, ServiceSearchMode searchMode) where T : class;
        T GetRequiredService<T>() where T : class;
    }

    public interface ISupportServices
    {
        IServiceContainer ServiceContainer { get; }
    }

    /// <summary>Holds the services registered for one view model (by key, or by the type asked for).</summary>
    public class ServiceContainer : IServiceContainer
    {
        private readonly List<KeyValuePair<string, object>> services = new List<KeyValuePair<string, object>>();

        public ServiceContainer(object owner)
        {
            Owner = owner;
        }

        internal object Owner { get; }

        internal void RegisterService(string key, object service)
        {
            services.RemoveAll(s => ReferenceEquals(s.Value, service));
            services.Add(new KeyValuePair<string, object>(key, service));
        }

        internal void UnregisterService(object service)
        {
            services.RemoveAll(s => ReferenceEquals(s.Value, service));
        }

        public T GetService<T>() where T : class
        {
            return GetService<T>(null, ServiceSearchMode.PreferLocal);
        }

        public T GetService<T>(string key) where T : class
        {
            return GetService<T>(key, ServiceSearchMode.PreferLocal);
        }

        public T GetService<T>(ServiceSearchMode searchMode) where T : class
        {
            return GetService<T>(null, searchMode);
        }

        public T GetService<T>(string key, ServiceSearchMode searchMode) where T : class
        {
            // This container knows no parent view model, so both modes search the local services.
            // Without a key, a service registered without a key is preferred; of several, the one
            // registered last (a view shown again registers its services anew).
            var found = services.Where(s => s.Value is T && (key == null || s.Key == key)).ToList();
            var match = found.LastOrDefault(s => key != null || s.Key == null);
            return (T)(match.Value ?? found.Select(s => s.Value).LastOrDefault());
        }

        public T GetRequiredService<T>() where T : class
        {
            var service = GetService<T>();
            if (service == null)
            {
                throw new InvalidOperationException("Service " + typeof(T).Name + " is not registered.");
            }
            return service;
        }
    }

    /// <summary>One button of a dialog: what it answers (Id), its text and its command.</summary>
    public class UICommand
    {
        public UICommand()
        {
        }

        /// <summary>
        /// This stub drops the tag and alignment arguments. The DevExpress UICommand keeps them in
        /// its Tag and Alignment properties, and this class has neither property.
        /// </summary>
        public UICommand(object id, object caption, ICommand command, bool isDefault, bool isCancel, object tag = null, bool allowCloseWindow = true,
            System.Windows.Controls.Dock placement = System.Windows.Controls.Dock.Right, DialogButtonAlignment alignment = DialogButtonAlignment.Right)
        {
            Id = id;
            Caption = caption;
            Command = command;
            IsDefault = isDefault;
            IsCancel = isCancel;
            AllowCloseWindow = allowCloseWindow;
            Placement = placement;
        }

        public object Id { get; set; }

        public object Caption { get; set; }

        public ICommand Command { get; set; }

        public bool IsDefault { get; set; }

        public bool IsCancel { get; set; }

        public bool AllowCloseWindow { get; set; } = true;

        public System.Windows.Controls.Dock Placement { get; set; } = System.Windows.Controls.Dock.Right;
    }

    /// <summary>What both delegate commands share: their CanExecuteChanged.</summary>
    public abstract class DelegateCommandBase
    {
        private EventHandler canExecuteChanged;

        /// <summary>Raised by RaiseCanExecuteChanged and, as WPF asks again, by CommandManager.RequerySuggested.</summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                canExecuteChanged += value;
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                canExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }
        }

        public void RaiseCanExecuteChanged()
        {
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A command that runs its delegate when it can execute.</summary>
    public class DelegateCommand : DelegateCommandBase, ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            execute = executeMethod;
            canExecute = canExecuteMethod;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute?.Invoke();
            }
        }
    }

    /// <summary>A command with a parameter of type T that runs its delegate when it can execute.</summary>
    public class DelegateCommand<T> : DelegateCommandBase, ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            execute = executeMethod;
            canExecute = canExecuteMethod;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(Convert(parameter));
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute?.Invoke(Convert(parameter));
            }
        }

        private static T Convert(object parameter)
        {
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}

namespace DevExpress.Mvvm.DataAnnotations
{
    /// <summary>Marks a class whose view model ViewModelSource generates (see DevExpress.Mvvm.POCO).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class POCOViewModelAttribute : Attribute
    {
    }
}

namespace DevExpress.Mvvm.Native
{
    public static class DictionaryExtensions
    {
        /// <summary>The value under key, or the default of TValue where there is none.</summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }
    }

    public static class LinqExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
