/*
 * Checks whether a housing temperature difference exceeds the allowed difference exposed as a
 * property.
 */
namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.Comparer4S1;

public interface IHousingTempComparer
{
     double AllowedTempDiffHousing { get; }
     
     bool IsHousingTempDiffHigherThanAllowedDiff(double housingTemp);
}
