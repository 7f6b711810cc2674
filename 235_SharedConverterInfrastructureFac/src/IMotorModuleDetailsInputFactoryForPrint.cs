/*
 * Factory contract that assembles the motor module details input for printing, for one axis and
 * culture.
 */
using System.Globalization;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorModuleDetailsInputFactoryForPrint
{
    GetMotorModuleDetailsInput GetMotorModuleDetailsInput(string axisId, CultureInfo culture);
}
