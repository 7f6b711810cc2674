/*
 * Factory contract that produces IConfigInputBuilder instances for a line module. There are three
 * variants: one from controller input and culture alone, one that also takes order numbers, and a
 * start-config variant that takes a base-type order number string. A separate combi variant always
 * requires an IOrderNumbers set.
 */
using System.Globalization;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface ILineModuleConfigInputBuilderFactory
{
    IConfigInputBuilder GetLineModuleInputBuilder(string lineModuleId, IConfigInputFromController input, CultureInfo cultureInfo);

    IConfigInputBuilder GetLineModuleInputBuilder(
        string lineModuleId,
        IOrderNumbers orderNumbers,
        IConfigInputFromController input,
        CultureInfo cultureInfo);

    IConfigInputBuilder GetLineModuleInputBuilder4StartConfig(
        string lineModuleId,
        IConfigInputFromController input,
        string baseTypeOrderNumber,
        CultureInfo cultureInfo);

    IConfigInputBuilder GetCombiLineModuleInputBuilder(string lineModuleId, IOrderNumbers orderNumbers, IConfigInputFromController input,
        CultureInfo cultureInfo);
}
