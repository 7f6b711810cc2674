/*
 * Declares a factory that returns config input builders for a control unit from controller input
 * and a culture.
 */
using Shared.Common.DomainServices.Commons.UpdateArticle;
using System.Globalization;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface IControlUnitConfigInputBuilderFactory
{
    IConfigInputBuilder GetControlUnitInputBuilder(string controlUnitId, IConfigInputFromController input, CultureInfo cultureInfo);
    /// <summary>
    /// The start-config variant also needs a CPU id and the config consequences dictionary.
    /// </summary>
    IConfigInputBuilder GetControlUnitInputBuilder4StartConfig(string controlUnitId, IConfigInputFromController input, string cpuId, IDictionary<string, object> configConsequences, CultureInfo cultureInfo);
}
