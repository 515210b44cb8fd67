/*
 * Wraps delegates as WPF ICommand objects: RelayCommand<T> casts the command parameter to T and
 * passes it to its action, while RelayCommand ignores the parameter. Each holds an action that
 * runs on Execute and an optional predicate that CanExecute consults. With no predicate, the
 * command is always enabled. CanExecuteChanged handlers are forwarded to
 * CommandManager.RequerySuggested only when a predicate exists.
 */
using System;
using System.Windows.Input;

public class RelayCommand<T> : ICommand
{
    /// <summary>
    /// Optional; when null, CanExecute returns true and CanExecuteChanged subscriptions have no
    /// effect.
    /// </summary>
    private Func<bool> _canExecute;
    private Action<T> _action;

    public RelayCommand(Action<T> action)
    {
        if (action == null)
        {
            throw new ArgumentNullException("Action cannot be null.");
        }
        _action = action;
    }
        
    public RelayCommand(Action<T> action, Func<bool> canExecute)
    {
        if (action == null)
        {
            throw new ArgumentNullException("Action cannot be null.");
        }
        _action = action;
        _canExecute = canExecute;
    }

    public bool CanExecute(object parameter)
    {
        return (this._canExecute == null)? true: _canExecute();
    }

    public event EventHandler CanExecuteChanged
    {
        add
        {
            // _canExecute is set only in the constructors, so add and remove always make the same
            // decision for a given instance.
            if (this._canExecute != null)
            {
                CommandManager.RequerySuggested += value;
            }
        }
        remove
        {
            if (this._canExecute != null)
            {
                CommandManager.RequerySuggested -= value;
            }
        }
    }

    public void Execute(object parameter)
    {
        // A parameter that is not a T throws InvalidCastException here; null passes only when T is
        // a reference or nullable type.
        _action((T)parameter);
    }
}

public class RelayCommand : ICommand
{
    private Func<bool> _canExecute;
    private Action _action;

    public RelayCommand(Action action)
    {
        if (action == null)
        {
            throw new ArgumentNullException("Action cannot be null.");
        }
        _action = action;
    }

    public RelayCommand(Action action, Func<bool> canExecute)
    {
        if (action == null)
        {
            throw new ArgumentNullException("Action cannot be null.");
        }
        _action = action;
        _canExecute = canExecute;
    }

    public bool CanExecute(object parameter)
    {
        return (this._canExecute == null) ? true : _canExecute();
    }

    public event EventHandler CanExecuteChanged
    {
        add
        {
            if (this._canExecute != null)
            {
                CommandManager.RequerySuggested += value;
            }
        }
        remove
        {
            if (this._canExecute != null)
            {
                CommandManager.RequerySuggested -= value;
            }
        }
    }

    public void Execute(object parameter)
    {
        _action();
    }
}
