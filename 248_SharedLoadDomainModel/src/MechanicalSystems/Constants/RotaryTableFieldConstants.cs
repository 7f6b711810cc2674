/*
 * Pairs a minimum and a maximum double for each object field of the rotary table: radius, angle,
 * mass, own inertia, sizes, mass of missing, density and summed inertia. Radius, angle, mass,
 * density and summed inertia go down to 0. Own inertia starts at 0.000000005. Length, width, the
 * two radii, height and mass of missing start at 0.001.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Constants;

public static class RotaryTableFieldConstants
{
    public const double ObjectDataRadiusMinValue = 0;
    public const double ObjectDataRadiusMaxValue = 99.99;

    public const double ObjectDataAngleMinValue = 0;
    public const double ObjectDataAngleMaxValue = 360;

    public const double ObjectDataMassMinValue = 0;
    public const double ObjectDataMassMaxValue = 999999.999;

    public const double ObjectDataOwnInertiaMinValue = 0.000000005;
    public const double ObjectDataOwnInertiaMaxValue = 9999;

    public const double ObjectDataLengthMinValue = 0.001;
    public const double ObjectDataLengthMaxValue = 99.99;

    public const double ObjectDataWidthMinValue = 0.001;
    public const double ObjectDataWidthMaxValue = 99.99;

    public const double ObjectDataMassOfMissingMinValue = 0.001;
    public const double ObjectDataMassOfMissingMaxValue = 999999.999;

    public const double ObjectDataDensityMinValue = 0;
    public const double ObjectDataDensityMaxValue = 999999.999;

    public const double ObjectDataOuterRadiusMinValue = 0.001;
    public const double ObjectDataOuterRadiusMaxValue = 99.99;

    public const double ObjectDataInnerRadiusMinValue = 0.001;
    public const double ObjectDataInnerRadiusMaxValue = 99.99;

    public const double ObjectDataHeightMinValue = 0.001;
    public const double ObjectDataHeightMaxValue = 99.99;
    
    public const double ObjectDataSumInertiaMinValue = 0;
    /// <summary>
    /// 19998 is exactly twice ObjectDataOwnInertiaMaxValue, which is 9999.
    /// </summary>
    public const double ObjectDataSumInertiaMaxValue = 19998;
}
