using System;
using System.Windows.Input;

namespace ProfiCash.Common
{
    /// <summary>
    /// This class allows delegating the commanding logic to methods passed as parameters,
    /// and enables a View to bind commands to objects that are not part of the element tree.
    /// </summary>

    public sealed class DelegateCommand : ICommand
    {
        /// <summary>
        /// Null means the command can always execute.
        /// </summary>
        private readonly Func<bool> objCanExecuteMethod;
        private readonly Action objExecuteMethod;

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// Only raised if a can execute method was supplied.
        /// </summary>

        public event EventHandler CanExecuteChanged
        {
            // Handlers go to CommandManager.RequerySuggested, which WPF raises on input and focus
            // changes. Without a can-execute method CanExecute is always true, so handlers are
            // dropped.
            add { if (objCanExecuteMethod != null) CommandManager.RequerySuggested += value; }
            remove { if (objCanExecuteMethod != null) CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand" /> class.
        /// </summary>
        /// <param name="objExecuteMethod">The execute method.</param>

        public DelegateCommand(Action objExecuteMethod)
            : this(objExecuteMethod, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand" /> class.
        /// </summary>
        /// <param name="objExecuteMethod">The execute method.</param>
        /// <param name="objCanExecuteMethod">The can execute method.</param>

        public DelegateCommand(Action objExecuteMethod, Func<bool> objCanExecuteMethod)
        {
            // Only the execute delegate is required. A null can-execute delegate means the command
            // is always enabled.
            if (objExecuteMethod == null)
            {
                throw new ArgumentNullException("objExecuteMethod", "Delegate commands can not be null");
            }
            this.objExecuteMethod = objExecuteMethod;
            this.objCanExecuteMethod = objCanExecuteMethod;
        }

        /// <summary>
        /// Determines whether this instance can execute with the specified parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>True if this command can be executed; otherwise, false.</returns>

        public bool CanExecute(object parameter)
        {
            if (objCanExecuteMethod == null)
                return true;

            return objCanExecuteMethod();
        }

        /// <summary>
        /// Executes the command with the specified parameter.
        /// </summary>
        /// <param name="parameter"></param>

        public void Execute(object parameter)
        {
            if (objExecuteMethod != null)
                objExecuteMethod();
        }

        /// <summary>
        /// Determines whether this instance can execute.
        /// </summary>
        /// <returns><c>True</c> if this instance can execute; otherwise, <c>false</c>.</returns>

        public bool CanExecute()
        {
            if (objCanExecuteMethod == null)
                return true;

            // Same result as CanExecute(object); the parameter is ignored in both.
            return objCanExecuteMethod();
        }

        /// <summary>
        /// Executes the command
        /// </summary>

        public void Execute()
        {
            if (objExecuteMethod != null)
                objExecuteMethod();
        }
    }

    /// <summary>
    /// The DelegateCommand whose execute and can execute methods take the command parameter.
    /// </summary>

    public sealed class DelegateCommand<T> : ICommand
    {
        private readonly Func<T, bool> objCanExecuteMethod;
        private readonly Action<T> objExecuteMethod;

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// Only raised if a can execute method was supplied.
        /// </summary>

        public event EventHandler CanExecuteChanged
        {
            // Same rule as the non-generic command: with no can-execute method, no requery is
            // forwarded.
            add { if (objCanExecuteMethod != null) CommandManager.RequerySuggested += value; }
            remove { if (objCanExecuteMethod != null) CommandManager.RequerySuggested -= value; }
        }

        public DelegateCommand(Action<T> objExecuteMethod)
            : this(objExecuteMethod, null)
        {
        }

        public DelegateCommand(Action<T> objExecuteMethod, Func<T, bool> objCanExecuteMethod)
        {
            if (objExecuteMethod == null)
            {
                throw new ArgumentNullException("objExecuteMethod", "Delegate commands can not be null");
            }
            this.objExecuteMethod = objExecuteMethod;
            this.objCanExecuteMethod = objCanExecuteMethod;
        }

        /// <summary>
        /// A parameter that is no T (null for a value type) is passed as the default of T.
        /// </summary>

        public bool CanExecute(object parameter)
        {
            if (objCanExecuteMethod == null)
                return true;

            // No conversion is done. With T = int, a XAML parameter "5" arrives as a string, so 0
            // is passed.
            return objCanExecuteMethod(parameter is T value ? value : default(T));
        }

        public void Execute(object parameter)
        {
            // No null check is needed: the constructor rejects a null execute delegate.
            objExecuteMethod(parameter is T value ? value : default(T));
        }
    }
}
