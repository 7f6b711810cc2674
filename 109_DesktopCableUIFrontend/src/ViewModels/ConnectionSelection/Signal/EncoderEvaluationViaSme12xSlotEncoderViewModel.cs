/*
 * Passes every argument to the base view model unchanged; unlike the slot classes for the other
 * module, it adds no suffix to the module type string.
 */
using System.Runtime.CompilerServices;
using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;

internal class EncoderEvaluationViaSme12xSlotEncoderViewModel : EncoderEvaluationViaSmeViewModel
{
    public EncoderEvaluationViaSme12xSlotEncoderViewModel(SignalConnectionType signalConnectionType, bool hasEncoderOnMotorSite, string motorDeviceImageId, string smxType, string converterDeviceImageId) : base(signalConnectionType, hasEncoderOnMotorSite, motorDeviceImageId, smxType, converterDeviceImageId)
    {
    }
}
