/*
 * Factories returning detail models for a device id, as suitability data or general data; the
 * rotary motor variant also returns terminal voltage data.
 */
using System.Collections.Generic;
using Shared.Motor.DomainModel;

namespace Desktop.Plugin.VisualizationBase;

public interface IDetailFactory
{
    IEnumerable<DetailModel> GetSuitabilityData(string deviceID);
    IEnumerable<DetailModel> GetData(string deviceID);
}

public interface IRotaryMotorDetailFactory : IDetailFactory
{
    MotorVoltageData GetTerminalVoltageData(string deviceID);
}
