/*
 * Supply voltages whose numeric values equal the figure in each name, 240 to 690.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums
{
    public enum Voltage
    {
        Voltage_240 = 240,
        Voltage_400 = 400,
        Voltage_480 = 480,
        Voltage_500 = 500,
        Voltage_600 = 600,
        Voltage_690 = 690,
    }
}
