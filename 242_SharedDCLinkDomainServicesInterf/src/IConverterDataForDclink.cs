/*
 * Declares the converter data a DC link calculation reads: rated power and DC link capacitance,
 * both possibly null, plus DC link voltage, cooling, construction and thermal time constant. Data
 * objects for arrangement, product rule validation and DC link dimensioning come from here too.
 * Implementations must be cloneable.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;
using Siemens.Sizer.Significance;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IConverterDataForDclink : ICloneable<IConverterDataForDclink>
{
    SZDouble? GetRatedPowerOfSelectedConverter();

    ConverterDataForArrangement GetConverterDataForArrangement();

    ConverterDataForProductRuleValidation GetConverterDataForProductRuleValidation();

    SZDouble? GetDcLinkCapacitance();

    double GetDcLinkVoltage();

    /// <summary>
    /// The Obsolete attribute makes every call site produce a compiler warning, so any new use
    /// shows up in builds.
    /// </summary>
    [Obsolete("This method will be removed soon. Do not use it for new development.")]
    ConverterDataForAssignment GetConverterDataForAssignment();

    ConverterDataForDcLinkDimSpec GetConverterDataForDcLinkDimSpec();

    CoolingMethod GetCoolingMethod();

    TypeOfConstruction GetTypeOfConstruction();

    double? GetThermalTimeConstant();
}
