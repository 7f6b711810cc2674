/*
 * Interface that supplies the terminal voltage and the DC-link voltage.
 */
namespace Shared.Converter.DomainServices.Common.VoltageCalculation;

internal interface IVoltageDataProvider
{
    double GetTerminalVoltage();

    double GetDcLinkVoltage();
}
