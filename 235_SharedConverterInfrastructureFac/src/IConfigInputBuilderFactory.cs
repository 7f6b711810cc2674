/*
 * Factory contract that produces IConfigInputBuilder instances for an axis in two families,
 * frequency converter and motor module. Each family has three variants. The first takes only
 * controller input and culture. The second also takes an IOrderNumbers set. The 4StartConfig
 * variant takes base-type data of the matching kind instead of order numbers.
 */
using System.Globalization;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IConfigInputBuilderFactory
{
    IConfigInputBuilder GetFreqConvInputBuilder(string axisId, IConfigInputFromController input, CultureInfo cultureInfo);

    IConfigInputBuilder GetFreqConvInputBuilder(
        string axisId,
        IOrderNumbers orderNumbers,
        IConfigInputFromController input,
        CultureInfo cultureInfo);

    IConfigInputBuilder GetFreqConvInputBuilder4StartConfig(
        string axisId,
        IConfigInputFromController input,
        FreqConvBasetypeData baseTypeData,
        CultureInfo cultureInfo);

    IConfigInputBuilder GetMotorModuleInputBuilder(string axisId, IConfigInputFromController input, CultureInfo cultureInfo);

    IConfigInputBuilder GetMotorModuleInputBuilder(
        string axisId,
        IOrderNumbers orderNumbers,
        IConfigInputFromController input,
        CultureInfo cultureInfo);

    /// <summary>
    /// Unlike the frequency-converter start-config overload, this one takes the motor module kind
    /// of base-type data.
    /// </summary>
    IConfigInputBuilder GetMotorModuleInputBuilder4StartConfig(
        string axisId,
        IConfigInputFromController input,
        DomainModel.MotorModule.MotorModuleBaseTypeData baseTypeData,
        CultureInfo cultureInfo);
}
