/*
 * Flags for matching articles, each a single bit from 7 to 15, so they can be combined; None is
 * zero.
 */
using System;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

[Flags]
public enum ArticleMatchCriterias : int
{
    None,
    IsShortMlfb = 1 << 15,
    HasControlVoltage = 1 << 14,
    HasConnTypeControl = 1 << 13,
    HasConnTypeMain = 1 << 12,
    HasPreferredFrequencyCoil = 1 << 11,
    DeviceSize2 = 1 << 10,
    DeviceSize1 = 1 << 9,
    DeviceSize0 = 1 << 8,
    AuxillarySwitch = 1 << 7,
}
