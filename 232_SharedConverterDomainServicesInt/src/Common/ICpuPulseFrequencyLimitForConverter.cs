/*
 * Declares a cloneable provider of the converter pulse frequency limit, returned as a nullable
 * SZDouble.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainServices.Interfaces.Common;

public interface ICpuPulseFrequencyLimitForConverter : ICloneable<ICpuPulseFrequencyLimitForConverter>
{
    SZDouble? GetPulseFrequencyLimit();
}
