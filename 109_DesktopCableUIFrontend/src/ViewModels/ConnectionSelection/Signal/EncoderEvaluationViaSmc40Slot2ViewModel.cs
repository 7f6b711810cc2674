/*
 * Encoder evaluation through the second slot of the module: the module type handed to the base
 * gets "/2" appended, so an input of "A" is shown as "A/2".
 */
using System.Runtime.CompilerServices;
using Shared.Cable.DomainModel;
using Desktop.Common.UI.WpfDesignerHelper;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal
{
    internal class EncoderEvaluationViaSmc40Slot2ViewModel : EncoderEvaluationViaSmcViewModel
    {
        public EncoderEvaluationViaSmc40Slot2ViewModel(SignalConnectionType signalConnectionType, bool hasEncoderOnMotorSite, string motorDeviceImageId, string smcType, string converterDeviceImageId) : base(signalConnectionType, hasEncoderOnMotorSite, motorDeviceImageId, $"{smcType}/2", converterDeviceImageId)
        {
        }
    }
}
