/*
 * Declares a lookup of a device's global warming potential; the device argument is nullable and
 * defaults to null.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public interface IDeviceGlobalWarmingPotentialValuesProvider
{
    DeviceGlobalWarmingPotential GetDeviceGlobalWarmingPotential(Device? device = null);
}
