/*
 * Contract of the strategy behind the ramp-up calculation service. It takes motor and converter
 * input, exposes the service state and latest result, raises ResultChanged, and as an
 * IChangeNotifiable it receives change notifications.
 */
using System;
using Shared.Common.ApplicationServices.General.SS_CalculateRampUp;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

/// <summary>
/// Strategy of the ramp-up calculation service (see <see cref="RampUpControllerStrategy"/>).
/// </summary>
public interface IRampUpControllerStrategy : IControllerStrategy<CalculateRampUpInput, CalculateRampUpResult>, IChangeNotifiable
{
    event EventHandler ResultChanged;

    SearchServiceState ServiceState { get; }

    CalculateRampUpResult ServiceResult { get; }

    void SetMotorInputData(RampUpMotorInputData motorInputData);

    void SetConverterInputData(RampUpConverterInputData converterInputData);
}
