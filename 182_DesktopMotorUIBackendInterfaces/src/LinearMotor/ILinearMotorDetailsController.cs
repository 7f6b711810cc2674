/*
 * Exposes one linear motor's details: pending and error flags, ambient conditions, an optional
 * air-gap value and the lookup strategy. DetailsChanged signals new data.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorDetailsController : IController
{
    event EventHandler DetailsChanged;
    bool IsPending { get; }
    bool ErrorOccurred { get; }
    AmbientConditionsMotor AmbientConditionsMotor { get; }
    public SZDouble? AirGapDimSpec { get; }
    ILinearMotorDetailsControllerStrategy ControllerStrategy { get; }
    /// <summary>
    /// freqConvSeriesId is int? here but plain int in the strategy's SetMotorToShowDetails, so
    /// passing it on needs a value for null.
    /// </summary>
    void SetMotorToShowDetails(LinearMotorProductDataId dataId, int? freqConvSeriesId,
        bool useSelectedBaseTypeFromPersistence, bool considerOptions);
}
