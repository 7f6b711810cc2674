/*
 * Periphery data that also carries per-controller maximum counts, which are used to filter and
 * limit items.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Periphery;

internal class PeripheryDataOne : PeripheryDataBase
{
    public List<PeripheryMlfbMaxCountData> McuMaxCounts { get; set; } = new();
}
