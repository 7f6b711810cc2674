/*
 * Bundles what a drive system validation needs: a motor product data id, load data, portfolio and
 * dimensioning settings, auxiliary interfaces, a configuration results provider, a braking
 * resistor dimensioning service and a log callback. Every value is fixed at construction and
 * exposed through a get-only property. Clone builds a new instance from the current values. Equals
 * and GetHashCode work on the same six members, and the log callback takes part in neither.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;

namespace Shared.Motor.ApplicationServices.VS_ValidateDriveSystem;

using Shared.Common.DomainModel;

public class ValidateDriveSystemInput(MotorProductDataId motorDataId, LoadRelatedData loadRelatedData,
        PortfolioAndDimSpecSettings portfolioAndDimSpecSettings, AuxiliaryInterfaces auxiliaryInterfaces,
        IDriveSystemConfigurationResultsProvider configurationResultsProvider, IDriveSystemBrakingResistorDimensioning brakingResistorDimensioning,
        Action<string> logAction) :
    EqualityComparerBase<ValidateDriveSystemInput>, ICloneable<ValidateDriveSystemInput>
{

    public MotorProductDataId DataId { get; } = motorDataId;
    public LoadRelatedData LoadRelatedData { get; } = loadRelatedData;
    public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; } = portfolioAndDimSpecSettings;
    public AuxiliaryInterfaces AuxiliaryInterfaces { get;} = auxiliaryInterfaces;
    public IDriveSystemConfigurationResultsProvider ConfigurationResultsProvider { get; } = configurationResultsProvider;
    public IDriveSystemBrakingResistorDimensioning BrakingResistorDimensioning { get; } = brakingResistorDimensioning;
    /// <summary>
    /// Not used by Equals or GetHashCode, so two inputs that differ only in their log callback
    /// compare equal.
    /// </summary>
    public Action<string> LogAction { get; } = logAction;

    public ValidateDriveSystemInput Clone()
    {
        // Members that are null stay null in the clone, and members that are present get their own
        // Clone call.
        var motorProductDataId = DataId is null ? null : (MotorProductDataId)DataId.Clone();
        var configurationResultsProvider = ConfigurationResultsProvider == null
            ? null
            : ConfigurationResultsProvider.Clone();

        // The braking resistor dimensioning service and the log callback are passed on as the same
        // instances, so the clone shares them with the original.
        return new ValidateDriveSystemInput(
            motorProductDataId,
            LoadRelatedData?.Clone(),
            PortfolioAndDimSpecSettings.Clone(),
            AuxiliaryInterfaces?.Clone(),
            configurationResultsProvider,
            BrakingResistorDimensioning,
            LogAction
        );
    }

    /// <summary>
    /// Returns true at once when both references are the same object. Otherwise it checks each
    /// member in turn with its type's default comparer and returns false at the first mismatch.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not ValidateDriveSystemInput parameter)
        {
            return false;
        }
        
        if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, parameter.DataId))
            return false;
        
        if (!EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, parameter.LoadRelatedData))
            return false;
        
        if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, parameter.PortfolioAndDimSpecSettings))
            return false;
        
        if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, parameter.AuxiliaryInterfaces))
            return false;
        
        if (!EqualityComparer<IDriveSystemConfigurationResultsProvider>.Default.Equals(ConfigurationResultsProvider, parameter.ConfigurationResultsProvider))
            return false;
        
        if (!EqualityComparer<IDriveSystemBrakingResistorDimensioning>.Default.Equals(BrakingResistorDimensioning, parameter.BrakingResistorDimensioning))
            return false;
        
        return true;
    }
    
    /// <summary>
    /// Hashes the same six members that Equals compares, so inputs that are equal also get equal
    /// hash codes.
    /// </summary>
    public override int GetHashCode()
    {
        HashCode hash = new();
        hash.Add(this.DataId);
        hash.Add(this.LoadRelatedData);
        hash.Add(this.PortfolioAndDimSpecSettings);
        hash.Add(this.AuxiliaryInterfaces);
        hash.Add(this.ConfigurationResultsProvider);
        // This gives the same result as the plain Add calls above, because either way a null
        // service hashes as 0.
        hash.Add(EqualityComparer<IDriveSystemBrakingResistorDimensioning>.Default.GetHashCode(this.BrakingResistorDimensioning));
        return hash.ToHashCode();
    }
}
