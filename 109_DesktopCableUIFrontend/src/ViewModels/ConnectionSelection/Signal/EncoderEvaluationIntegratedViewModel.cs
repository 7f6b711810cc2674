using System;
using System.Runtime.CompilerServices;
using Shared.Cable.DomainModel;
using Desktop.Cable.UI.Frontend.Common;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.WpfDesignerHelper;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;

public class EncoderEvaluationIntegratedViewModel : EncoderEvaluationBaseViewModel, IViewModel
{
    public EncoderEvaluationIntegratedViewModel(SignalConnectionType signalConnectionType, bool hasEncoderOnMotorSite, string motorDeviceImageId, string converterDeviceImageId) : base(signalConnectionType, hasEncoderOnMotorSite, converterDeviceImageId)
    {
        MotorDeviceImageId = motorDeviceImageId;
        // Any type other than Encoder gets the temperature-monitoring colour and a solid cable;
        // Encoder gets the encoder colour and a cable that is not solid.
        CableConnectionColorType = signalConnectionType == SignalConnectionType.Encoder ? CableConnectionColorType.IntegratedEncoder : CableConnectionColorType.IntegratedTemperatureMonitoring;
        CableIsSolid = signalConnectionType != SignalConnectionType.Encoder;
    }

    public string MotorDeviceImageId { get; }

    public CableConnectionColorType CableConnectionColorType { get; }
    public bool CableIsSolid { get; }
    #region IFrontendController methods

    public void Initialize()
    {
    }

    public void Deinitialize()
    {
    }

    #endregion // IFrontendController methods

    #region Design mode support

    [Obsolete("use only for design mode", true)]
    public EncoderEvaluationIntegratedViewModel() : base(SignalConnectionType.TemperatureMonitoring, false, null)
    {
        BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode("ConnectionArticlesViewModel");
    }
    #endregion
}
