/*
 * Adds nothing to the integrated encoder view model, so it gets the same colour and solid-cable
 * rules; the separate type only gives the distributed case a class of its own.
 */
using System.Runtime.CompilerServices;
using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal
{
    public class EncoderEvaluationIntegratedDistributedViewModel : EncoderEvaluationIntegratedViewModel
    {
        public EncoderEvaluationIntegratedDistributedViewModel(SignalConnectionType signalConnectionType, bool hasEncoderOnMotorSite, string motorDeviceImageId, string converterDeviceImageId) : base(signalConnectionType, hasEncoderOnMotorSite, motorDeviceImageId, converterDeviceImageId)
        {
        }
    }
}
