/*
 * Contract for building a plant configuration: a width limit, named units with counts, and device
 * creation in a solution graph.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific.DeviceCreation;

public interface IPlantConfigurationBuilder
{
    void SetMaxDeviceWidth(int width);
    void CreateDevice(ISolutionGraph solutionGraph, Project parentProject, string name);
    IPlantConfigurationUnit AddUnit(string name, int count);
}
