using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{TSelf}"/>
public interface IMotorDataForMotionProfile :
    ICloneable<IMotorDataForMotionProfile>
{
    /// <summary>
    /// The motor inertia in <see cref="MomentOfInertiaUnits.kgm2"/>. 
    /// </summary>
    double? MotorInertia { get; }

    /// <summary>
    /// True: if a motor of the type <code>MotorType.IndustrialMotor</code> or
    /// <code>MotorType.DriveConvertedMotor</code> is selected. Otherwise false.
    /// </summary>
    bool IsMotorSelected { get; }

    /// <summary>
    /// True: if a motor of the type <code>MotorType.IndustrialMotor</code>
    /// with geared motor structure is selected. Otherwise false.
    /// </summary>
    bool IsGearedMotor { get; }

    /// <summary>
    /// True: if a motor of the type <code>MotorType.IndustrialMotor</code>
    /// with geared motor structure and applied linear adapter is selected. Otherwise false.
    /// </summary>
    bool IsAdapterGearMotor { get; }

    /// <summary>
    /// True: if a motor of the type <code>MotorType.IndustrialMotor</code>
    /// with linear motor structure is selected. Otherwise false.
    /// </summary>
    bool IsLinearMotor { get; }

    /// <summary>
    /// Calculates the points based on the received <see cref="LoadSegment"/>.
    /// The method also returns the points if nothing is selected (e.g <see cref="MechanicalSystemTypes.None" />
    ///  or <see cref="MotorType.NoMotor" />).
    /// </summary>
    /// <param name="loadSegments">The segments of the load.</param>
    /// <param name="additionalInertiaMotorSide">
    /// Additional inertia which is needed for load and drive train dimensioning.
    /// This additional inertia can be converted in default units.
    /// </param>
    /// <returns>
    /// <see cref="SegmentLoadDataOnMotorOutput"/> within the measurement points.
    /// </returns>
    IEnumerable<SegmentLoadDataOnMotorOutput> CalculateMotorOutputSegments(
        IEnumerable<LoadSegment> loadSegments,
        double? additionalInertiaMotorSide);

    /// <summary>
    /// Get the values (J_Mot and FM_max or Md_max) that are needed for the calculation of
    /// the load characteristic.
    /// </summary>
    /// <returns>Values (J_Mot and FM_max or Md_max) in the default units (kgm², N, Nm) as tuple.</returns>
    (double? jMot, double? maxForceOrTorque) GetMotorValuesForLoadCalculation();
}
