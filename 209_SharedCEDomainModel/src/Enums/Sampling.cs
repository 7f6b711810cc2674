/*
 * Each member's numeric value matches the millisecond count in its name, from 1 to 8.
 */
namespace Shared.CE.DomainModel.Enums;

public enum Sampling
{
  OneMs = 1,
  TwoMs = 2,
  FourMs = 4,
  EightMs = 8
}
