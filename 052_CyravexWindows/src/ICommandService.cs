/*
 * Offers command lookup by generic or runtime type, plus a ContextChanged event and a method that
 * raises it.
 */
using System;


namespace Cyravex.Windows
{
    public interface ICommandService
    {

        T GetCommand<T>() where T : IBaseCommand;

        IBaseCommand GetCommand(Type commandType);


        void RaiseContextChanged();

        event Action ContextChanged;

    }

}
