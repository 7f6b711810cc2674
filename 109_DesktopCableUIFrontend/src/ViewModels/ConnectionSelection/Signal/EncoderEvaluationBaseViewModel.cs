/*
 * Holds the display data shared by every encoder evaluation view model: the connection type, its
 * text id, the converter image, and whether the encoder sits on the motor side, which switches
 * between two complementary visibility flags.
 */
using Shared.Cable.DomainModel;
using Desktop.Cable.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;

public class EncoderEvaluationBaseViewModel : BindableBase
{
    /// <summary>
    /// The constructor is protected, so only derived view models can create an instance. TypeName
    /// is worked out once from the connection type here.
    /// </summary>
    protected EncoderEvaluationBaseViewModel(SignalConnectionType signalConnectionType, bool hasEncoderOnMotorSite, string converterDeviceImageId)
    {
        SignalConnectionType = signalConnectionType;
        HasEncoderOnMotorSite = hasEncoderOnMotorSite;
        ConverterDeviceImageId = converterDeviceImageId;
        TypeName = signalConnectionType.GetTextId();
    }

    public SignalConnectionType SignalConnectionType { get; }
    public bool HasEncoderOnMotorSite { get; }
    public string TypeName { get; }
    public string ConverterDeviceImageId { get; }

    public string DqCableInfoText => "ID_DriveCliq_CableConnectionHint";

    /// <summary>
    /// ShowMotorImage and ShowEncoderOnMotorSite are always opposites, so exactly one of the two is
    /// true.
    /// </summary>
    public bool ShowMotorImage => !HasEncoderOnMotorSite;

    public bool ShowEncoderOnMotorSite => HasEncoderOnMotorSite;
}
