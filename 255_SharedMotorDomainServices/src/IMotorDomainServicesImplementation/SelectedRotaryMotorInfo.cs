/*
 * Answers questions about one selected rotary motor, such as its cooling method, encoder type,
 * need for a DQ connection and motor connection, by querying the motor database adapter with the
 * motor's product identifiers. Full product data is fetched lazily on first use and cached in
 * _motorProductData, which GetMotorConnection and HasMotorOperationalData share. Fetching first
 * resolves voltage information, and the motor solution decides which query is used. Equality and
 * hashing cover the selection inputs but leave out the two services and the cache.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
/// Provides information about a selected rotary motor for dimensioning processes.
/// </summary>
public class SelectedRotaryMotorInfo : SelectedCommonMotorInfo, ISelectedMotorInfo
{
    /// <summary>
    /// The database adapter and the voltage determinator are passed on as the same instances by
    /// Clone and are ignored by Equals and GetHashCode.
    /// </summary>
    private IDBAdapterForMotors DbAdapter { get; }

    private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

    private MotorProductDataId MotorProductDataId { get; }

    private MotorDimensioningSpecifications DimensioningSpecifications { get; }

    private IConverterDataProvider ConverterDataProvider { get; }

    private MotorSolution MotorSolution { get; }

    private StandardSupplySystem StandardSupplySystem { get; }

    /// <inheritdoc />
    public SelectedRotaryMotorInfo(
        IDBAdapterForMotors dbAdapter,
        IMotorVoltageDeterminator motorVoltageDeterminator,
        string selectedMotorProduct,
        MotorProductDataId motorProductDataId,
        MotorDimensioningSpecifications dimensioningSpecifications,
        IConverterDataProvider converterDataProvider,
        MotorSolution motorSolution,
        StandardSupplySystem standardSupplySystem,
        bool isGroupDrive) :
        base(selectedMotorProduct, isGroupDrive)
    {
        DbAdapter = dbAdapter;
        MotorVoltageDeterminator = motorVoltageDeterminator;
        MotorProductDataId = motorProductDataId;
        DimensioningSpecifications = dimensioningSpecifications;
        ConverterDataProvider = converterDataProvider;
        MotorSolution = motorSolution;
        StandardSupplySystem = standardSupplySystem;
    }

    /// <summary>
    /// Holds the cached product data. Only LoadMotorProductData fills it and nothing here clears
    /// it, so this instance does not see later database changes.
    /// </summary>
    private MotorProductData? _motorProductData;

    /// <inheritdoc />
    public ISelectedMotorInfo Clone()
    {
        // The inputs are cloned, the services are reused and the group-drive flag is read from the
        // base. The cached product data is not carried over, so the copy queries the database
        // again on first use.
        return new SelectedRotaryMotorInfo(
            DbAdapter,
            MotorVoltageDeterminator,
            SelectedMotorProduct,
            MotorProductDataId?.Clone() as MotorProductDataId,
            DimensioningSpecifications?.Clone(),
            ConverterDataProvider?.Clone(),
            MotorSolution,
            StandardSupplySystem,
            IsGroupDrive());
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        if (obj is not SelectedRotaryMotorInfo otherSelectedMotor)
        {
            return false;
        }

        if (!Equals(SelectedMotorProduct, otherSelectedMotor.SelectedMotorProduct))
        {
            return false;
        }

        if (!EqualityComparer<MotorProductDataId>.Default.Equals(
                MotorProductDataId,
                otherSelectedMotor.MotorProductDataId))
        {
            return false;
        }

        if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(
                DimensioningSpecifications,
                otherSelectedMotor.DimensioningSpecifications))
        {
            return false;
        }

        if (!EqualityComparer<IConverterDataProvider>.Default.Equals(
                ConverterDataProvider,
                otherSelectedMotor.ConverterDataProvider))
        {
            return false;
        }

        if (MotorSolution != otherSelectedMotor.MotorSolution)
        {
            return false;
        }

        if (StandardSupplySystem != otherSelectedMotor.StandardSupplySystem)
        {
            return false;
        }

        if (IsGroupDrive() != otherSelectedMotor.IsGroupDrive())
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(SelectedMotorProduct);
        hash.Add(MotorProductDataId);
        hash.Add(DimensioningSpecifications);
        hash.Add(ConverterDataProvider);
        hash.Add(MotorSolution);
        hash.Add(StandardSupplySystem);
        hash.Add(IsGroupDrive());
        return hash.ToHashCode();
    }

/// <inheritdoc />
    public bool IsForceVentilated()
    {
        // Both a selection and a product data id are needed, because the cooling lookup reads the
        // base type id from the id.
        if (!IsMotorSelected())
        {
            return false;
        }

        if (MotorProductDataId == null)
        {
            return false;
        }

        return GetCoolingMethodFromBaseType() == CoolingMethod.ForceVentilated;
    }

    /// <inheritdoc />
    public bool NeedsDqConnection()
    {
        if (!IsMotorAvailable())
        {
            return false;
        }

        // Only a resolver encoder calls for the DQ connection. Any other encoder type, including
        // None for a motor that is not available, returns false.
        return GetSelectedMotorEncoderType() == EncoderType.Resolver;
    }

    /// <inheritdoc />
    public EncoderType GetSelectedMotorEncoderType()
    {
        if (!IsMotorAvailable())
        {
            return EncoderType.None;
        }

        // The selected product string is split into an order number and its short options, and
        // both are passed to the encoder lookup. When the adapter finds no encoder data, the
        // result falls back to None.
        var order4Mlfb = new OrderNumberOperations(SelectedMotorProduct);
        string orderNo = order4Mlfb.GetOrderNumber();
        string options = order4Mlfb.GetShortOptionsAsString();

        return DbAdapter.GetMotorEncoderData(orderNo, options)?.EncoderType ?? EncoderType.None;
    }

    /// <inheritdoc />
    public Connection GetMotorConnection()
    {
        // Without a selected motor or a product data id, nothing is loaded and the id's connection,
        // if any, is returned.
        if (!IsMotorSelected() || MotorProductDataId == null)
        {
            return MotorProductDataId?.MotorConnection ?? default;
        }

        LoadMotorProductData();

        // If the load fails or operational data is missing, the result falls back to the
        // connection stored in the product data id. The connection from the database is used only
        // when operational data is present.
        if (_motorProductData == null)
        {
            return MotorProductDataId.MotorConnection;
        }

        if (!_motorProductData.IsOperationalDataAvailable)
        {
            return MotorProductDataId.MotorConnection;
        }

        return _motorProductData.OperationalData.Connection;
    }

    private CoolingMethod GetCoolingMethodFromBaseType()
    {
        var coolingMethod = CoolingMethod.UNKNOWN;

        // Basic data is looked up by base type id, with the second argument left at its default. A
        // missing record leaves the result at UNKNOWN, so IsForceVentilated returns false.
        var newPID = DbAdapter.GetMotorBasicData(MotorProductDataId.MotorBaseTypeId, default);
        if (newPID != null)
        {
            coolingMethod = newPID.CoolingMethod;
        }

        return coolingMethod;
    }

    /// <inheritdoc />
    protected override bool HasMotorOperationalData()
    {
        // Triggers the lazy load, so the first call may query the database. Without product data
        // there is no operational data either.
        LoadMotorProductData();

        if (_motorProductData == null)
        {
            return false;
        }

        return _motorProductData.IsOperationalDataAvailable;
    }

    private void LoadMotorProductData()
    {
        // The query runs only while the cache is empty and an id exists. A null result leaves the
        // cache empty, so the next call queries again.
        if (_motorProductData == null && MotorProductDataId != null)
        {
            // Voltage information for the base type and converter is resolved before the product
            // query, because both query forms take it.
            var motorVoltageInformation =
                MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(MotorProductDataId.MotorBaseTypeId,
                    ConverterDataProvider, CancellationToken.None);

            // When the solution identifies motors by connection, the query also uses the id's
            // connection and the standard supply system. Otherwise it uses only the base type,
            // voltage information, specifications and solution.
            if (MotorSolution.IdentifyByConnection())
            {
                _motorProductData = DbAdapter.GetMotorByConditions(MotorProductDataId.MotorBaseTypeId,
                    MotorProductDataId.MotorConnection, motorVoltageInformation, DimensioningSpecifications,
                    MotorSolution, StandardSupplySystem, CancellationToken.None);
            }
            else
            {
                _motorProductData = DbAdapter.GetMotorByConditions(MotorProductDataId.MotorBaseTypeId,
                    motorVoltageInformation, DimensioningSpecifications,
                    MotorSolution, CancellationToken.None);
            }
        }
    }
}
