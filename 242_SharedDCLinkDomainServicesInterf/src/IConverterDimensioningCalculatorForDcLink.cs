/*
 * Declares a cloneable source of converter data for calculating DC link power.
 */
using Shared.Common.DomainModel;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IConverterDimensioningCalculatorForDcLink : ICloneable<IConverterDimensioningCalculatorForDcLink>
{
    ConverterDataForDCLinkPowerCalculation GetConverterDataForDCLinkPower();
}
