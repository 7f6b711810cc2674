/*
 * Stored numerical control type with no Any member; default value 0 is CNCSolution.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedTechnologyNumericalControlType {
    CNCSolution,
    MachineSolutuionCustomizedUserInterface,
    HighlyProductiveMachineTools
}
