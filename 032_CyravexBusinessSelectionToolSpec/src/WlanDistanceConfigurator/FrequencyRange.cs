/*
 * Frequency ranges. The leading underscore allows a name to start with a digit, and inner
 * underscores mark decimal points, so _2_4GHz means 2.4 GHz.
 */
namespace Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;

public enum FrequencyRange
{
    _2_4GHz,
    _5GHz,
    _5_5GHz,
    _5_18Ghz,
    _5_745GHz
}
