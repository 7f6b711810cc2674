/*
 * Enumerates four grouping kinds, numbered from zero in declaration order.
 */
namespace Shared.CE.DomainModel.Assignment;

public enum GroupType
{
  DCLink,
  ControlUnit,
  SingleAxis,
  WithoutDCLink
}
