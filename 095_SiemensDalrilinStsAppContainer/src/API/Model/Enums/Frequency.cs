/*
 * Supply frequencies, where each value equals its hertz figure, 50 or 60.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums
{
    public enum Frequency
    {
        Frequency_50Hz = 50,
        Frequency_60Hz = 60
    }
}
