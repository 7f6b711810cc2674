/*
 * Factory contract that hands out a plant configuration builder when asked.
 */
namespace Cyravex.Business.SelectionTool.Specific.DeviceCreation;

public interface IPlantConfigurationBuilderFactory
{
    IPlantConfigurationBuilder GetPlantConfigurationBuilder();
}
