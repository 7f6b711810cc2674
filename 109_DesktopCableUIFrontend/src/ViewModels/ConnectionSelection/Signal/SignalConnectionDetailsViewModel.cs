/*
 * Combines the length check and the signal check for one signal connection into a single details
 * view. Both child view models are built once in the constructor from sub-controllers that the
 * parent controller supplies. RefreshContent refreshes them in order under the
 * RefreshContentIsRunning flag. ConnectionHasDetailSignalCheck tells the view whether the
 * signal-check part applies to the current cable connection type.
 */
using System;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.UI.WpfDesignerHelper;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal
{
    public sealed class SignalConnectionDetailsViewModel : ConnectionDetailsBaseViewModel
    {
        public SignalConnectionDetailsViewModel(ISignalConnectionDetailsController<SignalConnectionSelection> controller, ISizerGlobalization globalization)
        {
            Precondition.IsNotNull(controller, nameof(controller));

            Controller = controller;
            
            // The globalization argument is not checked here. The signal-check child's constructor
            // rejects null, so a null value still throws during construction.
            LengthCheckDetailsViewModel = new LengthCheckDetailsViewModel(Controller.GetSignalConnectionDetailsLengthCheckController(), globalization);
            SignalConnectionDetailsSignalCheckViewModel = new SignalConnectionDetailsSignalCheckViewModel(Controller.GetSignalConnectionDetailsSignalCheckController(), globalization);
        }

        private ISignalConnectionDetailsController<SignalConnectionSelection> Controller { get; }
        
        /// <summary>
        /// True for Signal, for any direct measuring system type and for Temperature; the
        /// controller is queried again on each read, so the answer follows the current connection
        /// type.
        /// </summary>
        public bool ConnectionHasDetailSignalCheck => Controller.GetCableConnectionType() == CableConnectionType.Signal ||
                                                      Controller.GetCableConnectionType().IsDirectMeasuringSystem() ||
                                                      Controller.GetCableConnectionType() == CableConnectionType.Temperature;
        
        public LengthCheckDetailsViewModel LengthCheckDetailsViewModel { get; }
        public SignalConnectionDetailsSignalCheckViewModel SignalConnectionDetailsSignalCheckViewModel { get; }

        public override void Dispose()
        {
        }

        /// <summary>
        /// The length check is refreshed before the signal check; this flag stays true for both.
        /// </summary>
        public override void RefreshContent()
        {
            RefreshContentIsRunning = true;
            LengthCheckDetailsViewModel.RefreshContent();
            SignalConnectionDetailsSignalCheckViewModel.RefreshContent();
            RefreshContentIsRunning = false;
        }

        [Obsolete("use only for design mode", true)]
        public SignalConnectionDetailsViewModel()
        {
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(SignalConnectionDetailsViewModel));
        }
    }
}
