/*
 * Adapts a WPF ICommand to ITstCommand. When the parameter is an Identifiable, CanExecute and
 * Execute both swap it for an accessor from the service-located IPluginGraphAccessorFactory before
 * delegating. Any other parameter, including null, passes through unchanged.
 */
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    class CommandWrapper(ICommand wrappedCommand) : ITstCommand
    {
        public bool CanExecute(object parameter)
        {
            if (parameter as Identifiable != null)
            {
                parameter = ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>().CreateAccessor((Identifiable)parameter);
            }
            return wrappedCommand.CanExecute(parameter);
        }

        /// <summary>
        /// A fresh accessor is created on each call, separately from the one CanExecute made.
        /// </summary>
        public void Execute(object parameter)
        {
            if (parameter as Identifiable != null)
            {
                parameter = ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>().CreateAccessor((Identifiable)parameter);
            }
            wrappedCommand.Execute(parameter);
        }
    }
}
