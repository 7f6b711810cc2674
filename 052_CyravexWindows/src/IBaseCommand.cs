/*
 * A disposable ICommand that can raise CanExecuteChanged on demand.
 */
using System;
using System.Windows.Input;


namespace Cyravex.Windows
{

    public interface IBaseCommand : ICommand, IDisposable
    {
        void RaiseCanExecuteChanged();
    }

}
