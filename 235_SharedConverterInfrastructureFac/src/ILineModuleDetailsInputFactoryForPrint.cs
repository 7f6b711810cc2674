/*
 * Factory contract that assembles the line module details input for printing, for one line module
 * id and culture.
 */
using System.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface ILineModuleDetailsInputFactoryForPrint
{
    GetLineModuleDetailsInput GetLineModuleDetailsInput(string lineModuleId, CultureInfo culture);
}
