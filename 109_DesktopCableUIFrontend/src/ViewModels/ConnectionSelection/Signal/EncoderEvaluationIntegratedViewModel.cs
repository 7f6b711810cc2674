/*
 * Encoder evaluation view model for an integrated encoder. It adds the motor image and derives the
 * cable colour and cable style from the signal connection type.
 */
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
        // The plain temperature type gets the temperature colour and a solid cable; every integrated
        // encoder type gets the signal colour and a cable that is not solid.
        CableConnectionColorType = signalConnectionType != SignalConnectionType.SIG_TEMPERATURE ? CableConnectionColorType.ConnectionColorSignal : CableConnectionColorType.ConnectionColorTemperature;
        // CableIsSolid is true exactly when the colour above is the temperature colour, so the two
        // values always agree.
        CableIsSolid = signalConnectionType == SignalConnectionType.SIG_TEMPERATURE;
    }

    public string MotorDeviceImageId { get; }

    public CableConnectionColorType CableConnectionColorType { get; }
    public bool CableIsSolid { get; }
    #region IFrontendController methods

    /// <summary>
    /// Initialize and Deinitialize are empty because the values are fixed at construction and there
    /// is nothing to subscribe to.
    /// </summary>
    public void Initialize()
    {
    }

    public void Deinitialize()
    {
    }

    #endregion // IFrontendController methods

    #region Design mode support

    /// <summary>
    /// The Obsolete error flag limits this constructor to the designer. It uses the temperature
    /// type with a null converter image and leaves MotorDeviceImageId null.
    /// </summary>
    [Obsolete("use only for design mode", true)]
    public EncoderEvaluationIntegratedViewModel() : base(SignalConnectionType.SIG_TEMPERATURE, false, null)
    {
        BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode("ConnectionArticlesViewModel");
    }
    #endregion
}
