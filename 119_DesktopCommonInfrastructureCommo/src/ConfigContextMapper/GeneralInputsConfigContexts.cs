// The general-input codes that the axis (100) hands to the configuration engine; 221's GeneralInputsConfigContexts maps another version of the enums to generated context ids that are not in the tree.
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.CommonUIPrinting;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;

namespace Desktop.Common.Infrastructure.Commons.ConfigContextMapper;

/// <summary>
/// Maps the user's general inputs to configuration-engine codes. As in <see cref="FreqConvConfigContexts"/>, a code
/// is the input's own enum number; the zero member ("any", "none", "unknown") means no input and maps to null
/// where the engine accepts none. Inputs made of several values get one code built from all of them.
/// </summary>
public class GeneralInputsConfigContexts : IGeneralInputsConfigContexts
{
    /// <inheritdoc />
    public int? FieldbusInterface(TechnologyFieldbus technologyFieldbus) => technologyFieldbus.GetValue();

    /// <inheritdoc />
    public List<int> SafetyFunctions(SafetyFunctions safetyFunction) =>
        Enum.GetValues<SafetyFunctions>().Where(f => f != Shared.Common.DomainModel.Commons.Enums.SafetyFunctions.None && safetyFunction.HasFlag(f))
            .Select(f => (int)f).ToList();

    /// <inheritdoc />
    public int SafetyIntegrityLevel(SILLevel value) => (int)value;

    /// <inheritdoc />
    public int SafetyActualValueSensing(SafetyActualValueSensing value) => (int)value;

    /// <inheritdoc />
    public int? MotionControlRequirements(TechnologyMotionControl technologyMotionControl) => technologyMotionControl.GetValue();

    /// <inheritdoc />
    public int? SpeedControlMode(TechnologySpeedControlMode technologySpeedControlMode) => technologySpeedControlMode.GetValue();

    /// <inheritdoc />
    public int? MinimalExplosionProtectionGas(ExplosionProtectionGasPortfolio explosionProtectionGas) => explosionProtectionGas.GetValue();

    /// <inheritdoc />
    public int? MinimalExplosionProtectionDust(ExplosionProtectionDustPortfolio explosionProtectionDust) => explosionProtectionDust.GetValue();

    /// <summary>Phases, frequency and voltage in one code (0 phases: DC), e.g. 3 AC 50 Hz 400 V gives 3050400.</summary>
    public int StandardSupplySystem(int voltage, int phases, int frequency)
    {
        if (voltage < 0 || voltage > 9999 || phases < 0 || frequency < 0 || frequency > 99)
        {
            throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine");
        }

        return phases * 1_000_000 + frequency * 10_000 + voltage;
    }

    /// <inheritdoc />
    public string Certificates(ProductCertificates productCertificates) => EnumHelpers.ValuesAsString(productCertificates, true, "|");

    /// <inheritdoc />
    public string FieldbusInterfaces(IList<TechnologyFieldbus> fieldbusInterfaces) => string.Join("|", fieldbusInterfaces);

    /// <inheritdoc />
    public int? MotorTechnology(MotorTechnology motorTechnology) => motorTechnology.GetValue();

    /// <inheritdoc />
    public int? GearboxMotorCoupling(GearboxCoupling coupling) => (int)coupling;

    /// <inheritdoc />
    [Obsolete("parameters are not sufficient any more and cannot determine the correct value")]
    public int? Installation(PortfolioInstallation portfolioInstallation) => (int)portfolioInstallation;

    /// <summary>Drive type, installation and converter mounting in one code: drive type * 10000 + installation * 100 + mounting.</summary>
    public int? Installation(PortfolioInstallation portfolioInstallation, PortfolioFcMounting mounting, AxisDriveType axisDriveType) =>
        (int)axisDriveType * 10_000 + (int)portfolioInstallation * 100 + (int)mounting;
}
