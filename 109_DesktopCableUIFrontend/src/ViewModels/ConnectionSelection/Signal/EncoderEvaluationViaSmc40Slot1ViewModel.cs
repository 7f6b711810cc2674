/*
 * Encoder evaluation through the first slot of the module: the module type handed to the base gets
 * "/1" appended, so "A" becomes "A/1".
 */
using System.Runtime.CompilerServices;
using Shared.Cable.DomainModel;
using Desktop.Common.UI.WpfDesignerHelper;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;

internal class EncoderEvaluationViaSmc40Slot1ViewModel : EncoderEvaluationViaSmcViewModel
{
    public EncoderEvaluationViaSmc40Slot1ViewModel(SignalConnectionType signalConnectionType, bool hasEncoderOnMotorSite, string motorDeviceImageId, string smcType, string converterDeviceImageId) : base(signalConnectionType, hasEncoderOnMotorSite, motorDeviceImageId, $"{smcType}/1", converterDeviceImageId)
    {
    }
}
