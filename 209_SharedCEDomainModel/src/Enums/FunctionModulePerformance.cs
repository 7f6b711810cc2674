namespace Shared.CE.DomainModel.Enums;

public enum FunctionModulePerformance
{
  /// <summary>
  /// The values start at 1, so default(FunctionModulePerformance), which is 0, is not a named
  /// level.
  /// </summary>
  Low = 1,
  Medium = 2,
  High = 3      // 1: low,   2: medium,  3: high
}
