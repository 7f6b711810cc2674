/*
 * Builds the IEC cable dimensioning arguments for a load group that a circuit breaker protects,
 * and covers only the cable section inside the cabinet. The constructor stores the protector and
 * the load defaults. It then creates the curve data validator from the base's Configuration and
 * the infeed's minimum nominal voltage. GetArgs combines that inside section with the infeed's
 * frequency and voltage, the outside minimum cross section from the load defaults, and the
 * breaker's short-circuit trip current. It also adds an I2t factor read from the validator's
 * let-through curve.
 */
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation.CableDimArgsFactory;

internal class LoadgroupArgFactory : ArgFactoryBase
{
    private readonly ILoadGroupCb m_LoadgroupProtector;
    private readonly ILoadDefaultsIec m_LoadDefaultsIec;
    /// <summary>
    /// Not readonly because InitCurveData assigns it outside the constructor body, although only
    /// during construction.
    /// </summary>
    private CurveDataValidator m_CurveDataValidator;

    public override CurveDataValidator CurveDataValidator => m_CurveDataValidator;

    public LoadgroupArgFactory(ICpdDataProvider dataProvider,
        ILoadGroupCb loadgroupProtector, IInfeedIec infeed, ILoadDefaultsIec loadDefaultsIec) : base(dataProvider, infeed)
    {
        m_LoadgroupProtector = loadgroupProtector;
        m_LoadDefaultsIec = loadDefaultsIec;
        // Runs after the fields are set so the validator exists before any GetArgs call, because
        // GetI2tFactor reads it without a null check.
        InitCurveData();
    }

    public override CableDimensioningArgsIec GetArgs()
    {
        var cableSectionSpecificArgs = GetInisdeArgs(m_LoadgroupProtector);

        //lower limit of voltage range of the system
        var minimumVoltage = m_Infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);

        // The args hold a single inside section, with three poles fixed and no startup I2t factor.
        return new CableDimensioningArgsIec(
            new[]
            {
                cableSectionSpecificArgs
            },
            m_LoadDefaultsIec.MinimumCableCrossSectionOutside.GetDouble(Unit.SquareMilliMeter),
            Get3PoleMaxProspectiveShortCircuit(),
            m_Infeed.ElectricalNet.Frequency.GetInt(Unit.Hertz),
            minimumVoltage,
            PoleCount.Three,
            CableDataIec.DeltaU,
            GetShortCircuitTripCurrent(),
            false,
            GetI2tFactor(),
            GetI2tFactorStartupCondition());
    }

    protected override FeederDeviceConfiguration GetConfiguration()
    {
        var mlfbProtector = m_LoadgroupProtector.SelectedLoadGroupCbDeviceProperties.OrderNumber;
        return new FeederDeviceConfiguration(false) { ProtectorMlfb = mlfbProtector };
    }

    internal override double GetI2tFactor()
    {
        // When the curve data has no let-through energy, a null curve goes to I2tFactorIec.Get
        // together with the three-pole maximum prospective short-circuit current.
        return I2tFactorIec.Get(m_CurveDataValidator.CurveData.LetThroughEnergy?.Curve, Get3PoleMaxProspectiveShortCircuit());
    }
    
    internal override double? GetI2tFactorStartupCondition()
    {
        // Returning null leaves the args without a startup-condition I2t factor.
        return null;
    }

    internal override double GetShortCircuitTripCurrent()
    {
        var loadGroupMlfb = m_LoadgroupProtector.SelectedLoadGroupCbDeviceProperties.OrderNumber;
        // Looks up the selected breaker's tripping current by its order number with the fixed
        // tolerance, converted to amperes.
        return
            m_DataProvider
                .GetShortCircuitTrippingCurrentOfCircuitBreaker(loadGroupMlfb,
                    IecConstants.SHORT_CIRCUIT_TRIP_CURRENT_TOLERANCE).GetDouble(Unit.Ampere);
    }

    private CableSectionSpecificArgsIec GetInisdeArgs(ILoadGroupCb loadgroupProtector)
    {
        var arrangemnet = loadgroupProtector.CableCharactersticsInsideCabinet;

        var installationMethod =
            arrangemnet.IecInstallationMethod
                .Translate<IECInstallationMethod, Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod>();

        var isolation = arrangemnet.Isolation.Translate<IsolationMaterial, Cyravex.Plugin.Product.LoadFeeder.Isolation>();

        var conductorMaterial = arrangemnet.ConductorMaterial
            .Translate<Siemens.Dalrilin.CableDimensioning.Common.ConductorMaterial, Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial>();

        var current =
            loadgroupProtector.LoadGroupCbRatedCurrent.GetDouble(Unit.Ampere);

        // The cabinet temperature is converted to degrees Celsius and then to an integer before it
        // is used.
        var temperature = loadgroupProtector.TemperatureInsideCabinet.AsUnit(Unit.DegreeCentiGrade).AsInt();

        // The same cabinet temperature fills both temperature parameters, and the breaker's rated
        // current serves as the load current. The section is fixed to InsideAfterContactor.
        var cableSectionSpecificArgs = new CableSectionSpecificArgsIec(installationMethod, 
            isolation, 
            conductorMaterial, 
            arrangemnet.NoOfLoadsInDuct,
            temperature, 
            temperature,
            CableDataIec.StandardCurrentI2FactorIec60947, 1, current, Section.InsideAfterContactor);

        return cableSectionSpecificArgs;
    }

    private void InitCurveData()
    {
        var minimumVoltage = m_Infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);
        m_CurveDataValidator = new CurveDataValidator(Configuration, minimumVoltage);
    }
}
