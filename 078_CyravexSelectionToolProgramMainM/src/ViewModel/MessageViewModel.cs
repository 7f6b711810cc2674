/*
 * Holds one message: its text, its type and an optional associated object, with change
 * notifications for each. Setting the associated object also creates or removes GotoCommand, so
 * the view can only offer navigation when an object is attached.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using System.Windows.Input;

namespace Cyravex.SelectionTool.Program.MainMenuBar.ViewModel
{
    public class MessageViewModel : ViewModelBase
    {
        private string _text = "";
        private Identifiable _associatedObject;
        private MessageType _type;
        private ICommand _gotoCommand;

        public MessageViewModel()
        {
        }

        public ICommand GotoCommand
        {
            get => _gotoCommand;
            set
            {
                // Every setter returns early when the value is equal, so a notification is raised
                // only on a real change.
                if (_gotoCommand == value) return;
                _gotoCommand = value;
                RaisePropertyChanged(nameof(GotoCommand));
            }
        }

        public Identifiable AssociatedObject
        {
            get => _associatedObject;
            set
            {
                if (_associatedObject == value) return;
                _associatedObject = value;
                // A new command is created for each non-null object, and GotoCommand's setter
                // raises its own notification before AssociatedObject's notification is raised.
                GotoCommand = _associatedObject != null ? new DelegateCommand(GotoCommandExecute) : null;
                RaisePropertyChanged(nameof(AssociatedObject));
            }
        }

        private void GotoCommandExecute()
        {
            var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            var productApplicationService = ServiceLocator.Current.GetInstance<IProductApplicationService>();
            var stateMachineClientBusiness = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            var stateMachineClientApplication = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();

            // Any object that is not a Device is cast to Article and resolved to its device
            // through the solution graph, so the object must be one of those two types; if no
            // device is found, nothing happens.
            var device = AssociatedObject as Device ?? ((Article)AssociatedObject).GetDevice(solutionGraph);
            if (device == null) return;
            GoToAppModuleHelper.GoToDeviceProperties(this, device, solutionGraph, productApplicationService,
                stateMachineClientBusiness, stateMachineClientApplication);
        }

        public string Text
        {
            get => _text;
            set
            {
                if (_text == value) return;
                _text = value;
                RaisePropertyChanged(nameof(Text));
            }
        }

        public MessageType Type
        {
            get => _type;
            set
            {
                if (_type == value) return;
                _type = value;
                RaisePropertyChanged(nameof(Type));
            }
        }
    }
}
