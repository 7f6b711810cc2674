/*
 * Declares a cloneable calculator that returns nullable motor currents for converter dimensioning;
 * both queries take a cancellation token, and any of the returned values may be null.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using System.Threading;

namespace Shared.Converter.DomainServices.Interfaces.Common;

public interface IConverterDimensioningCalculator : ICloneable<IConverterDimensioningCalculator>
{
    (double? motorCurrent, double? maxMotorCurrent, double? maxMotorRegenerativeCurrent) GetCurrents(CancellationToken cancelToken);

    (double? maxMotorCurrent, double? maxMotorRegenerativeCurrent) GetMaximumCurrents(CancellationToken cancelToken);
}
