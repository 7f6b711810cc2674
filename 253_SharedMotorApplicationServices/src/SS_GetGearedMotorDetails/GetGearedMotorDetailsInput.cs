/*
 * Holds the input for a geared-motor details request and gives it copy and value-equality
 * behaviour. The constructor stores the seven values as passed. Clone rebuilds each member and
 * keeps nulls as nulls. Equals checks the members one by one in a fixed order and returns false at
 * the first mismatch. GetHashCode combines the same seven values, so instances that Equals treats
 * as equal also hash alike when the member types keep their own hashes consistent with their
 * equality.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;

public class GetGearedMotorDetailsInput : EqualityComparerBase<GetGearedMotorDetailsInput>, ICloneable<GetGearedMotorDetailsInput>
{
    #region constructors
    /// <summary>
    /// There are no null checks, so any reference-typed member may be null; Clone and Equals both
    /// handle null members.
    /// </summary>
    public GetGearedMotorDetailsInput(LoadRelatedData loadRelatedData, PortfolioAndDimSpecSettings portfolioAndDimSpecSettings,
        AuxiliaryInterfaces auxiliaryInterfaces, MotorProductDataId dataId,
        ConfigurationRelatedData configurationRelatedData, (AllMotorOrderNumbers? runningMotor, AllMotorOrderNumbers? standByMotor) loadDistributionMotorOrderNumbers, LoadDistributionType loadDistributionType)
    {
        LoadRelatedData = loadRelatedData;
        PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
        AuxiliaryInterfaces = auxiliaryInterfaces;
        DataId = dataId;
        ConfigurationRelatedData = configurationRelatedData;
        LoadDistributionMotorOrderNumbers = loadDistributionMotorOrderNumbers;
        LoadDistributionType = loadDistributionType;
    }
    #endregion

    public LoadRelatedData LoadRelatedData { get; }
    public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
    public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
    public MotorProductDataId DataId { get; }
    public ConfigurationRelatedData ConfigurationRelatedData { get; }
    public (AllMotorOrderNumbers? runningMotor, AllMotorOrderNumbers? standByMotor) LoadDistributionMotorOrderNumbers { get; }
    public LoadDistributionType LoadDistributionType { get; }

    public GetGearedMotorDetailsInput Clone()
    {
        // The product data id is copied by building a new id from its four parts rather than
        // through a Clone call; a null id stays null.
        MotorProductDataId? dataId = null;
        if (DataId != null)
        {
            dataId = new MotorProductDataId(DataId.MotorBaseTypeId, DataId.MotorConnection, DataId.GearboxFullOrderNo, DataId.AdapterFullOrderNo);
        }

        // Each reference member is copied through its own Clone behind a null-conditional call.
        // The tuple is rebuilt element by element, so for example (running, null) becomes
        // (running.Clone(), null). The enum is copied by value.
        return new GetGearedMotorDetailsInput(
            LoadRelatedData?.Clone(),
            PortfolioAndDimSpecSettings?.Clone(),
            AuxiliaryInterfaces?.Clone(),
            dataId,
            ConfigurationRelatedData?.Clone(),
            (LoadDistributionMotorOrderNumbers.runningMotor?.Clone(), LoadDistributionMotorOrderNumbers.standByMotor?.Clone()), LoadDistributionType);
    }

    public override bool Equals(object obj)
    {
        // An instance compared with itself is equal without checking any member.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The type pattern fails for null and for any other type, so both return false.
        if (obj is not GetGearedMotorDetailsInput other)
        {
            return false;
        }

        // The default comparer treats two nulls as equal and otherwise delegates to the member
        // type's Equals.
        if (!EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, other.LoadRelatedData))
        {
            return false;
        }

        if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings))
        {
            return false;
        }

        if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces))
        {
            return false;
        }

        if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId))
        {
            return false;
        }

        if (!EqualityComparer<ConfigurationRelatedData>.Default.Equals(ConfigurationRelatedData, other.ConfigurationRelatedData))
        {
            return false;
        }

        // The running/standby tuple is compared as a whole through the shared helper rather than
        // element by element here.
        if (!ObjectExtensions.ObjectsEqual(LoadDistributionMotorOrderNumbers, other.LoadDistributionMotorOrderNumbers))
        {
            return false;
        }

        if (LoadDistributionType != other.LoadDistributionType)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(LoadRelatedData, PortfolioAndDimSpecSettings, AuxiliaryInterfaces, DataId, ConfigurationRelatedData, LoadDistributionMotorOrderNumbers, LoadDistributionType);
    }
}
