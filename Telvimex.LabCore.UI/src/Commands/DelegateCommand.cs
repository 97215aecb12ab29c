/*
 * Adapts delegates to ICommand for data binding. The untyped class stores every execute delegate
 * and predicate in a form that takes an object, so its parameterless constructors wrap their
 * delegates to ignore the parameter; a null predicate means the command can always execute. The
 * generic class keeps typed delegates and converts the object parameter only in its explicit
 * ICommand members. Neither class raises CanExecuteChanged by itself; callers invoke
 * RaiseCanExecuteChanged when the predicate's inputs change.
 */
using System;
using System.Windows.Input;

namespace Telvimex.LabCore.UI
{
    /// <summary>
    /// A command that runs a delegate; it can be executed while its predicate (if any) returns true.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            Guard.ArgumentIsNotNull(execute, () => execute);
            this.execute = p => execute();
            if (canExecute != null)
            {
                // Left null when no predicate is given, which CanExecute reads as always
                // executable.
                this.canExecute = p => canExecute();
            }
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            Guard.ArgumentIsNotNull(execute, () => execute);
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        public void Execute()
        {
            Execute(null);
        }

        /// <summary>Tells bound controls to ask <see cref="CanExecute(object)"/> again.</summary>
        public void RaiseCanExecuteChanged()
        {
            // Copying the handler first means an unsubscription between the null check and the
            // call cannot leave a null delegate to invoke.
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>A <see cref="DelegateCommand"/> with a typed parameter.</summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            Guard.ArgumentIsNotNull(execute, () => execute);
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(Cast(parameter));
        }

        public void Execute(T parameter)
        {
            execute(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute(Cast(parameter));
        }

        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private static T Cast(object parameter)
        {
            // Null becomes default(T), so for DelegateCommand<int> a null parameter arrives as 0.
            // Any other value is cast directly, which throws InvalidCastException when it is not a
            // T, unlike ActivityCommand<T>, which substitutes default(T).
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
