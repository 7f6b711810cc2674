/*
 * Declares motor module calculation steps. Full details come from a MotorModuleCalculationsInput.
 * Dimensioning data comes from that input together with product data, configuration consequences,
 * calculated motor data and frequencies. Base type data is built from a CompleteDimensioningData,
 * so the dimensioning result feeds base type construction.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Threading;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;

namespace Shared.Converter.ApplicationServices.MotorModule.CommonCalculations
{
    public interface IMotorModuleCalculationHelper
    {
        /// <summary>
        /// This is the only member here that takes a cancellation token.
        /// </summary>
        GetMotorModuleDetailsResult GetMotorModuleDetails(MotorModuleCalculationsInput input, CancellationToken cancelToken);

        MotorModuleBaseTypeData GetBaseTypeData(MotorCurrentsForConverterDimensioning motorCurrents, bool isServo, MotorModuleProductData productData, CompleteDimensioningData dimensioningData, bool isAssignedDMM, string? assignedDeviceId);

        CompleteDimensioningData GetMotorModuleDimensioningData(MotorModuleCalculationsInput input, MotorModuleProductData productData, ConverterConfigurationConsequences configConsequence, bool considerOptions, CalculatedMotorData motorData, Frequencies frequencies);

        /// <summary>
        /// Takes an optional output reactor or filter type and a group drive flag and returns a
        /// boolean for the warning.
        /// </summary>
        bool CheckMotorReactorNecessityWarning(int? outputReactorOrFilterType, bool isGroupDrive);
    }
}
