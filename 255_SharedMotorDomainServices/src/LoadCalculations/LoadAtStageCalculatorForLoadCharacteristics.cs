/*
 * Carries a load's characteristic curves along a drive chain. The gearbox-output method builds the
 * curves from raw load data and picks the curve points that sit at the load's key speeds. The
 * gearbox-input and adapter-input methods each take the characteristics on their link's output
 * side. They pass every point list and the work-load torque through the link's CalculateInput to
 * get the values on the input side. All three produce a new set through
 * LoadCharacteristics.CreateLoadCharacteristics, while the motor-stage method hands back its
 * argument unchanged.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.LoadCalculations;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces.Transmission;

namespace Shared.Motor.DomainServices.LoadCalculations {
    /// <summary>
    /// This class is responsible to calculate the load at different positions in a motor load chain
    /// </summary>
    public static class LoadAtStageCalculatorForLoadCharacteristics {
        #region Public Methods

        public static ILoadCharacteristics CalculateLoadCharacteristicsOnGearboxOutput(LoadCharacteristicData loadData) {
            ArgumentNullException.ThrowIfNull(loadData);

            // The calculator returns curves keyed by the name of a CharacteristicCurve member.
            // Each of the four lookups below falls back to an empty list when its key is absent,
            // so a missing curve yields no points rather than an exception.
            Dictionary<string, ICollection<CurvePoint2D>> loadCharacteristicCurves = new CurveCalculator().CreateLoadCharacteristicCurves(loadData);

            List<CurvePoint2D> baseLoadCurve = new List<CurvePoint2D>();
            if (loadCharacteristicCurves.ContainsKey(CharacteristicCurve.BaseLoadCharacteristic.ToString())) {
                baseLoadCurve = loadCharacteristicCurves[CharacteristicCurve.BaseLoadCharacteristic.ToString()].ToList();
            }
            List<CurvePoint2D> peakLoadCurve = new List<CurvePoint2D>();
            if (loadCharacteristicCurves.ContainsKey(CharacteristicCurve.OverloadCharacteristic.ToString())) {
                peakLoadCurve = loadCharacteristicCurves[CharacteristicCurve.OverloadCharacteristic.ToString()].ToList();
            }
            List<CurvePoint2D> controlMarginCurve = new List<CurvePoint2D>();
            if (loadCharacteristicCurves.ContainsKey(CharacteristicCurve.ControlMargin.ToString())) {
                controlMarginCurve = loadCharacteristicCurves[CharacteristicCurve.ControlMargin.ToString()].ToList();
            }
            List<CurvePoint2D> utilizationCurve = new List<CurvePoint2D>();
            if (loadCharacteristicCurves.ContainsKey(CharacteristicCurve.Utilization.ToString())) {
                utilizationCurve = loadCharacteristicCurves[CharacteristicCurve.Utilization.ToString()].ToList();
            }
            List<CurvePoint2D> baseLoadPoints = new List<CurvePoint2D>();
            List<CurvePoint2D> peakLoadPoints = new List<CurvePoint2D>();

            // Collects up to three speeds in the fixed order min, corner, max. A speed is kept
            // only when its wrapper exists, is valid and holds a value, so the list may have zero
            // to three entries.
            List<double> importantSpeeds = new List<double>();

            if (loadData?.MinLoadSpeed?.IsValid == true && loadData.MinLoadSpeed.Value.HasValue) {
                importantSpeeds.Add(loadData.MinLoadSpeed.Value.Value);
            }
            if (loadData?.CornerLoadSpeed?.IsValid == true && loadData.CornerLoadSpeed.Value.HasValue) {
                importantSpeeds.Add(loadData.CornerLoadSpeed.Value.Value);
            }
            if (loadData?.MaxLoadSpeed?.IsValid == true && loadData.MaxLoadSpeed.Value.HasValue) {
                importantSpeeds.Add(loadData.MaxLoadSpeed.Value.Value);
            }

            // For each key speed, the first point whose X equals that speed, under the
            // significance-based IsEqual comparison rather than exact equality, is copied into the
            // point lists. Example: speeds 0, 1500 and 3000 with a base curve holding points at
            // all three give three base points. If the peak curve has no point at 0, only two peak
            // points result. Equal speeds add the same point twice.
            foreach (double speed in importantSpeeds) {
                CurvePoint2D? baseLoadPointForSpeed = baseLoadCurve.FirstOrDefault(point => Siemens.Sizer.Significance.Compare.Double.IsEqual(speed, point.X));
                if (baseLoadPointForSpeed != null) {
                    baseLoadPoints.Add(baseLoadPointForSpeed);
                }

                CurvePoint2D? peakLoadPointForSpeed = peakLoadCurve.FirstOrDefault(point => Siemens.Sizer.Significance.Compare.Double.IsEqual(speed, point.X));
                if (peakLoadPointForSpeed != null) {
                    peakLoadPoints.Add(peakLoadPointForSpeed);
                }
            }

            // The arguments are positional. The two full curves come first, then the
            // control-margin and utilization curves, then the picked base and peak points.
            return LoadCharacteristics.CreateLoadCharacteristics(
                baseLoadCurve,
                peakLoadCurve,
                controlMarginCurve,
                utilizationCurve,
                baseLoadPoints,
                peakLoadPoints,
                loadData.BaseLoadTorque.Value,
                loadData.IsSimpleSelection,
                loadData.CharacteristicType);
        }

        /// <summary>
        /// Each of the six point lists is mapped point by point to the gearbox input, keeping its
        /// count and order, and an empty list stays empty. The work-load torque is carried over
        /// only when present, otherwise it stays null.
        /// </summary>
        public static ILoadCharacteristics CalculateLoadCharacteristicsOnGearboxInput(ILoadCharacteristics loadOnGearboxOutput, ITransmissionLink transmissionLink) {
            ArgumentNullException.ThrowIfNull(loadOnGearboxOutput);
            ArgumentNullException.ThrowIfNull(transmissionLink);

            List<CurvePoint2D> relevantBaseloadCurvePointsOnGearboxInput =
                CalculateLoadPointsOnTransmissionInput(loadOnGearboxOutput.RelevantBaseloadCurvePoints, transmissionLink);
            List<CurvePoint2D> relevantOverloadCurvePointsOnGearboxInput =
                CalculateLoadPointsOnTransmissionInput(loadOnGearboxOutput.RelevantOverloadCurvePoints, transmissionLink);
            List<CurvePoint2D> additionalBaseloadPointsOnGearboxInput =
                CalculateLoadPointsOnTransmissionInput(loadOnGearboxOutput.AdditionalBaseloadPoints, transmissionLink);
            List<CurvePoint2D> additionalOverloadPointsOnGearboxInput =
              CalculateLoadPointsOnTransmissionInput(loadOnGearboxOutput.AdditionalOverloadPoints, transmissionLink);

            List<CurvePoint2D> relevantBaseloadCurvePointsForCurrentCalculationOnGearboxInput =
                CalculateLoadPointsOnTransmissionInput(loadOnGearboxOutput.RelevantBaseloadCurvePointsForCurrentCalculation, transmissionLink);
            List<CurvePoint2D> relevantOverloadCurvePointsForCurrentCalculationOnGearboxInput =
                CalculateLoadPointsOnTransmissionInput(loadOnGearboxOutput.RelevantOverloadCurvePointsForCurrentCalculation, transmissionLink);

            // The work load is a single torque, so it is sent with speed 0 and only the returned
            // torque is kept. This call passes false as the last flag, unlike the true used for
            // curve points, so the two conversions are not interchangeable.
            double? workloadLoadOnGearboxInput = null;
            if (loadOnGearboxOutput.BaseLoadWorkLoad != null) {
                ValuesToTransmit inputWorkloadCurvePoint = transmissionLink.CalculateInput(new ValuesToTransmit(0, loadOnGearboxOutput.BaseLoadWorkLoad.Value, 0, OperationMode.Motoring), false, false);
                workloadLoadOnGearboxInput = inputWorkloadCurvePoint.Torque;
            }

            // The converted lists are handed over in the same order in which their properties were
            // read above. The IsSimpleSelection and CharacteristicType values are copied
            // unchanged, because the transmission does not affect them.
            return LoadCharacteristics.CreateLoadCharacteristics(
                relevantBaseloadCurvePointsOnGearboxInput,
                relevantOverloadCurvePointsOnGearboxInput,
                additionalBaseloadPointsOnGearboxInput,
                additionalOverloadPointsOnGearboxInput,
                relevantBaseloadCurvePointsForCurrentCalculationOnGearboxInput,
                relevantOverloadCurvePointsForCurrentCalculationOnGearboxInput,
                workloadLoadOnGearboxInput,
                loadOnGearboxOutput.IsSimpleSelection,
                loadOnGearboxOutput.CharacteristicType);
        }

        /// <summary>
        /// Treats each point's X as speed and Y as torque and sends it with zero as the third value
        /// in Motoring mode. It rebuilds a point from the returned speed and torque, one output
        /// point per input point in the same order. A null list fails in the foreach.
        /// </summary>
        private static List<CurvePoint2D> CalculateLoadPointsOnTransmissionInput(IReadOnlyList<CurvePoint2D> points, ITransmissionLink transmissionLink) {
            List<CurvePoint2D> relevantPointsOnTransmissionInput = new List<CurvePoint2D>();
            foreach (CurvePoint2D point in points) {
                ValuesToTransmit inputCurvePoint = transmissionLink.CalculateInput(new ValuesToTransmit(point.X, point.Y, 0, OperationMode.Motoring), false, true);
                relevantPointsOnTransmissionInput.Add(new CurvePoint2D(inputCurvePoint.Speed, inputCurvePoint.Torque));
            }

            return relevantPointsOnTransmissionInput;
        }

        /// <summary>
        /// Applies the same conversion as the gearbox-input method, but through the adapter's link
        /// and starting from the characteristics on the adapter's output side. Changes to one of
        /// these two methods usually need the same change in the other.
        /// </summary>
        public static ILoadCharacteristics CalculateLoadCharacteristicsOnAdapterInput(ILoadCharacteristics loadOnAdapterOutput, ITransmissionLink transmissionLink) {
            ArgumentNullException.ThrowIfNull(loadOnAdapterOutput);
            ArgumentNullException.ThrowIfNull(transmissionLink);

            List<CurvePoint2D> relevantBaseLoadPointsOnAdapterInput =
                CalculateLoadPointsOnTransmissionInput(loadOnAdapterOutput.RelevantBaseloadCurvePoints, transmissionLink);
            List<CurvePoint2D> relevantOverloadCurvePointsOnAdapterInput =
                CalculateLoadPointsOnTransmissionInput(loadOnAdapterOutput.RelevantOverloadCurvePoints, transmissionLink);
            List<CurvePoint2D> additionalBaseLoadPointsOnAdapterInput =
                CalculateLoadPointsOnTransmissionInput(loadOnAdapterOutput.AdditionalBaseloadPoints, transmissionLink);
            List<CurvePoint2D> additionalOverloadCurvePointsOnAdapterInput =
                CalculateLoadPointsOnTransmissionInput(loadOnAdapterOutput.AdditionalOverloadPoints, transmissionLink);

            List<CurvePoint2D> relevantBaseLoadPointsForCurrentCalculationOnAdapterInput =
                CalculateLoadPointsOnTransmissionInput(loadOnAdapterOutput.RelevantBaseloadCurvePointsForCurrentCalculation, transmissionLink);
            List<CurvePoint2D> relevantOverloadCurvePointsForCurrentCalculationOnAdapterInput =
                CalculateLoadPointsOnTransmissionInput(loadOnAdapterOutput.RelevantOverloadCurvePointsForCurrentCalculation, transmissionLink);

            // As at the gearbox, the work-load torque is sent alone with speed 0, using the false
            // final flag. It stays null when the output side has no work load.
            double? workloadLoadOnAdapterInput = null;
            if (loadOnAdapterOutput.BaseLoadWorkLoad != null) {
                ValuesToTransmit inputWorkloadCurvePoint = transmissionLink.CalculateInput(new ValuesToTransmit(0, loadOnAdapterOutput.BaseLoadWorkLoad.Value, 0, OperationMode.Motoring), false, false);
                workloadLoadOnAdapterInput = inputWorkloadCurvePoint.Torque;
            }

            return LoadCharacteristics.CreateLoadCharacteristics(
                relevantBaseLoadPointsOnAdapterInput,
                relevantOverloadCurvePointsOnAdapterInput,
                additionalBaseLoadPointsOnAdapterInput,
                additionalOverloadCurvePointsOnAdapterInput,
                relevantBaseLoadPointsForCurrentCalculationOnAdapterInput,
                relevantOverloadCurvePointsForCurrentCalculationOnAdapterInput,
                workloadLoadOnAdapterInput,
                loadOnAdapterOutput.IsSimpleSelection,
                loadOnAdapterOutput.CharacteristicType);
        }

        /// <summary>
        /// The load on the motor equals the load on the gearbox input, so the same instance is
        /// returned without a copy or null check. Changes made through it therefore affect the
        /// gearbox-input result too.
        /// </summary>
        public static ILoadCharacteristics CalculateLoadCharacteristicsOnMotor(ILoadCharacteristics loadOnGearboxInput) {
            return loadOnGearboxInput;
        }

        #endregion
    }
}
