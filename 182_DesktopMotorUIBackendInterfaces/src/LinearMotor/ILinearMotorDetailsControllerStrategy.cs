/*
 * Combines an input-to-result strategy for linear-motor details with read access to its
 * GetLinearMotorDetailsResult, plus the call that picks which motor to detail. ConsiderOptions
 * exposes that flag read-only.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainModel.LinearMotor;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorDetailsControllerStrategy
    : IControllerStrategy<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult>,
        IControllerStrategyResult<GetLinearMotorDetailsResult>
{
    void SetMotorToShowDetails(
        LinearMotorProductDataId dataId,
        int freqConvSeriesId,
        bool useSelectedBaseTypeFromPersistence,
        bool considerOptions);

    bool ConsiderOptions { get; }
}
