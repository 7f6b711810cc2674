namespace Shared.Motor.DomainServices.FieldWeakeningCalculations;

/// <summary>
/// Calculator for the field weakening factor
/// </summary>
public interface IFieldWeakeningFactorCalculator
{
    /// <summary>
    /// Calculates the field weakening factor
    /// </summary>
    /// <returns>field weakening factor</returns>
    double? CalculateFieldWeakeningFactor();
}
