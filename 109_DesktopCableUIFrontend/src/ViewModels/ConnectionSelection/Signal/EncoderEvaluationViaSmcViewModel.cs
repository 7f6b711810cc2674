/*
 * Encoder evaluation view model for the evaluation-module path. It adds a motor image id and a
 * module type string to the base display data, and its values are fixed at construction.
 */
using System;
using System.Runtime.CompilerServices;
using Shared.Cable.DomainModel;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.WpfDesignerHelper;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;

public class EncoderEvaluationViaSmcViewModel : EncoderEvaluationBaseViewModel, IViewModel
{
    public EncoderEvaluationViaSmcViewModel(SignalConnectionType signalConnectionType, bool hasEncoderOnMotorSite, string motorDeviceImageId, string smxType, string converterDeviceImageId) : base(signalConnectionType, hasEncoderOnMotorSite, converterDeviceImageId)
    {
        MotorDeviceImageId = motorDeviceImageId;
        // The string is stored as given, so the slot subclasses pass it with their "/1" or "/2"
        // suffix already added.
        SmxType = smxType;
    }

    public string MotorDeviceImageId { get; }

    public string SmxType { get; }

    #region IFrontendController methods

    /// <summary>
    /// Initialize and Deinitialize are empty because there is no state to set up or release.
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
    /// type and leaves the image ids and SmxType null.
    /// </summary>
    [Obsolete("use only for design mode", true)]
    public EncoderEvaluationViaSmcViewModel() : base(SignalConnectionType.SIG_TEMPERATURE, false, null)
    {
        BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode("ConnectionArticlesViewModel");
    }
    #endregion
}
