/*
 * Immutable request object that carries everything needed to fetch the details of one linear
 * motor: the motor data id, a load provider, portfolio settings, auxiliary interfaces,
 * configuration data and a pair of gantry order-number sets. It supports deep-ish copying and
 * value equality for use by comparer-based callers.
 */
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;

public class GetLinearMotorDetailsInput : EqualityComparerBase<GetLinearMotorDetailsInput>, ICloneable<GetLinearMotorDetailsInput>
{
    /// <summary>
    /// All values are stored exactly as passed, with no null checks, so any property may be null
    /// and Clone and Equals tolerate that.
    /// </summary>
    public GetLinearMotorDetailsInput(LinearMotorProductDataId motorDataId, ILoadDataProviderForLinearMotors loadProvider, PortfolioAndDimSpecSettingsLinear portfolioAndDimSpecSettings,  
        AuxiliaryInterfaces auxiliaryInterfaces, ConfigurationRelatedData configurationRelatedData, (AllMotorOrderNumbers forwardOrderNumbers,AllMotorOrderNumbers backwardOrderNumbers) gantryMotorOrderNumbers)
    {
        MotorDataId = motorDataId;
        LoadProvider = loadProvider;
        PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
        AuxiliaryInterfaces = auxiliaryInterfaces;
        ConfigurationRelatedData = configurationRelatedData;
        GantryMotorOrderNumbers = gantryMotorOrderNumbers;
    }


    public LinearMotorProductDataId MotorDataId { get;  }
    public ILoadDataProviderForLinearMotors LoadProvider { get; }
    public PortfolioAndDimSpecSettingsLinear PortfolioAndDimSpecSettings { get; }
    public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
    public ConfigurationRelatedData ConfigurationRelatedData { get; }

    /// <summary>
    /// The first tuple item holds the forward order numbers and the second the backward ones. Clone
    /// and Equals address them by position, so the order must be kept.
    /// </summary>
    public (AllMotorOrderNumbers forwardOrderNumbers, AllMotorOrderNumbers backwardOrderNumbers) GantryMotorOrderNumbers { get; }


    /// <summary>
    /// Each member is copied through its own Clone, with null staying null, except LoadProvider,
    /// which is passed on as the same reference, so the clone and the original share one provider.
    /// </summary>
    public GetLinearMotorDetailsInput Clone()
    {
        return new GetLinearMotorDetailsInput((LinearMotorProductDataId)MotorDataId?.Clone(),LoadProvider, PortfolioAndDimSpecSettings?.Clone(), AuxiliaryInterfaces?.Clone(), ConfigurationRelatedData?.Clone(),
            (GantryMotorOrderNumbers.Item1?.Clone(),GantryMotorOrderNumbers.Item2?.Clone()));
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
            return true;
        if (obj is not GetLinearMotorDetailsInput other)
            return false;
        if (!EqualityComparer<LinearMotorProductDataId>.Default.Equals(MotorDataId, other.MotorDataId))
            return false;
        if (!EqualityComparer<ILoadDataProviderForLinearMotors>.Default.Equals(LoadProvider, other.LoadProvider))
            return false;
        if (!EqualityComparer<PortfolioAndDimSpecSettingsLinear>.Default.Equals(PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings))
            return false;
        if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces))
            return false;
        if (!EqualityComparer<ConfigurationRelatedData>.Default.Equals(ConfigurationRelatedData, other.ConfigurationRelatedData))
            return false;
        // The tuple is compared through ObjectsEqual rather than through EqualityComparer like the
        // other members.
        if (!GantryMotorOrderNumbers.ObjectsEqual(other.GantryMotorOrderNumbers))
            return false;

        return true;
    }

    /// <summary>
    /// Hashes the same six members that Equals compares. The tuple member contributes a hash built
    /// from both of its items.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(MotorDataId, LoadProvider, PortfolioAndDimSpecSettings, AuxiliaryInterfaces, ConfigurationRelatedData, GantryMotorOrderNumbers);
    }
}
