/*
 * Finds motor product data for one motor base type through the database adapter, in two ways. One
 * overload looks up by a (double, int?) key and caches each answer, including null, per instance;
 * the other builds voltage information from calculated voltages and queries on every call. Both
 * choose between two adapter overloads with the motor solution: when it identifies by connection,
 * the motor connection from the product data id and the standard supply system are passed as well.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces.Database;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ProductRepositories
{
    public class MotorProductsRepository
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;

        private readonly MotorProductDataId _motorProductDataId;

        private readonly MotorDimensioningSpecifications _dimSpecs;

        /// <summary>
        /// Filled only by the access-key overload; the voltage-based overload never reads or writes
        /// it.
        /// </summary>
        private readonly Dictionary<(double, int?), MotorProductData?> _motorProductsCache;

        private readonly MotorSolution _motorSolution;

        private readonly StandardSupplySystem _standardSupplySystem;

        public MotorProductsRepository(IDBAdapterForMotors dbAdapterForMotors, MotorProductDataId motorProductDataId,
            MotorDimensioningSpecifications dimSpecs, MotorSolution motorSolution, StandardSupplySystem standardSupplySystem)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _motorProductDataId = motorProductDataId;
            _dimSpecs = dimSpecs;
            _motorSolution = motorSolution;
            _motorProductsCache = new Dictionary<(double, int?), MotorProductData?>();
            _standardSupplySystem = standardSupplySystem;
        }

        /// <summary>
        /// Item1 goes to the adapter as the double condition and Item2 as the nullable int, so a
        /// null Item2 is its own key: (1.5, null) and (1.5, 0) are cached and queried separately.
        /// </summary>
        public MotorProductData? GetMotorProduct((double, int?) accessKey, CancellationToken cancellationToken = default)
        {
            if (_motorProductDataId == null || _dbAdapterForMotors == null)
            {
                return null;
            }

            // On a cache hit the stored value is returned and the cancellation token is not used.
            if (!_motorProductsCache.ContainsKey((accessKey.Item1, accessKey.Item2)))
            {
                MotorProductData motorProductData;
                if (_motorSolution.IdentifyByConnection())
                {
                    motorProductData = _dbAdapterForMotors.GetMotorByConditions(
                            _motorProductDataId.MotorBaseTypeId,
                        accessKey.Item1,
                            _motorProductDataId.MotorConnection,
                            accessKey.Item2,
                            _dimSpecs,
                            _motorSolution,
                        _standardSupplySystem,
                            cancellationToken);
                }
                else
                {
                    motorProductData = _dbAdapterForMotors.GetMotorByConditions(
                        _motorProductDataId.MotorBaseTypeId,
                        accessKey.Item1,
                        accessKey.Item2,
                        _dimSpecs,
                        _motorSolution,
                        cancellationToken);
                }

                // Stored even when null, so a condition set with no matching motor is not queried
                // again.
                _motorProductsCache.Add((accessKey.Item1, accessKey.Item2), motorProductData);
            }

            return _motorProductsCache[(accessKey.Item1, accessKey.Item2)];
        }

        public MotorProductData? GetMotorProduct(CalculatedVoltages? voltage4Selected, IEnumerable<CalculatedVoltages> possibleVoltages, CancellationToken cancellationToken)
        {
            if (_motorProductDataId == null || _dbAdapterForMotors == null)
            {
                return null;
            }

            // Basic data supplies the series id that every voltage entry below carries; without it
            // no voltage information can be built, so the method returns null.
            var motorBasicData = _dbAdapterForMotors.GetMotorBasicData(_motorProductDataId.MotorBaseTypeId,cancellationToken);

            if (motorBasicData == null)
            {
                return null;
            }

            var motorVoltageData = new List<MotorVoltageData>();

            // One voltage entry per possible voltage; an empty sequence gives an empty list, and
            // the motor query still runs.
            foreach (var possibleVoltage in possibleVoltages)
            {
                motorVoltageData.Add(new MotorVoltageData(
                    motorBasicData.SeriesId,
                    possibleVoltage.TerminalVoltage,
                    possibleVoltage.TerminalVoltageWithStf,
                    possibleVoltage.DcLinkVoltage,
                    possibleVoltage.ConverterSeriesInfo));
            }

            // A null selected voltage, or one without converter series info, passes a null
            // terminal voltage and/or a null series id.
            IMotorOrDriveSystemVoltageInformation motorVoltageInformation = new MotorVoltageInformation(
                voltage4Selected?.TerminalVoltage,
                voltage4Selected?.ConverterSeriesInfo?.SeriesId,
                motorVoltageData);

            MotorProductData? motorProductData;
            if (_motorSolution.IdentifyByConnection())
            {
                motorProductData = _dbAdapterForMotors.GetMotorByConditions(
                        _motorProductDataId.MotorBaseTypeId,
                        _motorProductDataId.MotorConnection,
                        motorVoltageInformation,
                        _dimSpecs,
                        _motorSolution,
                        _standardSupplySystem,
                        cancellationToken);
            }
            else
            {
                motorProductData = _dbAdapterForMotors.GetMotorByConditions(
                    _motorProductDataId.MotorBaseTypeId,
                    motorVoltageInformation,
                    _dimSpecs,
                    _motorSolution,
                    cancellationToken);
            }

            // Not cached: each call repeats both the basic-data query and the motor query.
            return motorProductData;
        }
    }
}
