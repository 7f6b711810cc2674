/*
 * One unit of a plant configuration, which takes modules by MLFB along with their accessories.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.DeviceCreation;

public interface IPlantConfigurationUnit
{
    void AddModule(string mlfb, IEnumerable<string> accessories);
}
