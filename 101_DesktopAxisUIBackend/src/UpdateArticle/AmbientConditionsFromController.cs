/*
 * Holds optional ambient-condition inputs and copies the ones that are set into a configuration
 * context: altitude and temperature for motor and converter, and dust and gas explosion
 * protection. Values left null are skipped, so the keys they would set keep whatever the context
 * already held.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Desktop.Axis.UI.Backend.UpdateArticle;

public class AmbientConditionsFromController : IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    /// <summary>
    /// Every argument defaults to null, meaning not provided; the first two are altitudes and the
    /// next two temperatures, motor before converter each time.
    /// </summary>
    public AmbientConditionsFromController(
        int? motorAltitude = null,
        int? converterAlitude = null,

        int? motorTemperature = null,
        int? converterTemperature = null,

        ExplosionProtectionDustPortfolio? exDust = null,
        ExplosionProtectionGasPortfolio? exGas = null)
    {
        _motorAlitude = motorAltitude;
        _motorTemperature = motorTemperature;
        _converterAlitude = converterAlitude;
        _converterTemperature = converterTemperature;
        _explosionProtDust = exDust;
        _explosionProtGas = exGas;
    }
    private int? _motorAlitude;
    private int? _motorTemperature;
    private int? _converterAlitude;
    private int? _converterTemperature;
    private ExplosionProtectionDustPortfolio? _explosionProtDust;
    private ExplosionProtectionGasPortfolio? _explosionProtGas;

    /// <summary>
    /// Arguments follow the constructor's order, altitudes before temperatures, so the copy carries
    /// the same six values.
    /// </summary>
    public IConfigInputFromController Clone()
    {
        return new AmbientConditionsFromController(_motorAlitude, _converterAlitude, _motorTemperature, _converterTemperature, _explosionProtDust, _explosionProtGas);

    }
    /// <summary>
    /// A null context fails the precondition; each set value overwrites its key through the
    /// indexer, so repeated calls leave the same result.
    /// </summary>
    public void UpdateContextWithUserInput(Dictionary<string, object> context)
    {
        Precondition.IsNotNull(context);
        if (_explosionProtDust.HasValue)
        {
            context[ConfigContextList.MinimalExplosionProtectionDust] = _explosionProtDust.Value;
        }

        if (_explosionProtGas.HasValue)
        {
            context[ConfigContextList.MinimalExplosionProtectionGas] = _explosionProtGas.Value;
        }

        // Altitudes and temperatures go into the object-valued dictionary as boxed ints.
        if (_motorAlitude.HasValue)
        {
            context[ConfigContextList.InstallationAltituteMotor] = _motorAlitude.Value;
        }

        if (_converterAlitude.HasValue)
        {
            context[ConfigContextList.InstallationAltituteFrequencyConverter] = _converterAlitude.Value;
        }

        if (_motorTemperature.HasValue)
        {
            context[ConfigContextList.AmbientTemperatureMotor] = _motorTemperature.Value;
        }

        if (_converterTemperature.HasValue)
        {
            context[ConfigContextList.AmbientTemperatureFrequencyConverter] = _converterTemperature.Value;
        }
    }
}
