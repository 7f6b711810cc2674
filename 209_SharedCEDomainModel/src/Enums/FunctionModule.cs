/*
 * Enumerates four function modules, numbered from zero in declaration order.
 */
namespace Shared.CE.DomainModel.Enums;

public enum FunctionModule
{
  SetpointChanel,
  ExtendedBrakeControl,
  TechnologyController,
  ExtendedMessages,
}
