/*
 * Declares a cloneable calculator that returns the axis voltages from a parameterless Calculate
 * call.
 */
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public interface IAxisVoltageCalculator: ICloneable<IAxisVoltageCalculator>
    {
        AxisVoltages Calculate();
    }
}
