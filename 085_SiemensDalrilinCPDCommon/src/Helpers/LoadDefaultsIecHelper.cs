/*
 * Wraps an ILoadDefaultsIec settings object and exposes its IEC load defaults. Each property reads
 * from the wrapped object on every access, with no caching. Unit-bearing values pass through
 * unchanged, the load count is read as a plain integer, and enum settings are converted with
 * Translate into the LoadFeeder plugin enum types.
 */
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;

using IecInstallationMethodPlugin = Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod;
using IecUtilizationCategoryPlugin = Cyravex.Plugin.Product.LoadFeeder.IecUtilizationCategory;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public class LoadDefaultsIecHelper
    {
        private readonly ILoadDefaultsIec m_LoadDefaultsIec;

        public LoadDefaultsIecHelper(ILoadDefaultsIec loadDefaults)
        {
            // Null is rejected here, so every property can use the field without a check.
            ArgumentValidator.AssertNotNull(() => loadDefaults);
            m_LoadDefaultsIec = loadDefaults;
        }

        public ValueWithUnit CableLength => m_LoadDefaultsIec.CableLength;

        public ValueWithUnit TemperatureOutside => m_LoadDefaultsIec.TemperatureOutside;

        /// <summary>
        /// GetInt with Unit.Number reads the stored quantity as a plain count.
        /// </summary>
        public int NoOfLoadsInDuct => m_LoadDefaultsIec.NoOfLoadsInDuct.GetInt(Unit.Number);

        public IecUtilizationCategoryPlugin UtilizationCategory =>
            m_LoadDefaultsIec.UtilizationCategory.Translate<IecUtilizationCategoryPlugin, UtilizationCategoryIec>();

        public ValueWithUnit MinimumCableCrossSectionOutside => m_LoadDefaultsIec.MinimumCableCrossSectionOutside;

        public IecInstallationMethodPlugin InstallationMethod =>
            m_LoadDefaultsIec.InstallationMethod.Translate<IecInstallationMethodPlugin, InstallationMethodIec>();

        public Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial ConductorMaterial =>
            m_LoadDefaultsIec.ConductorMaterial.Translate<Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial, Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial>();

        public Cyravex.Plugin.Product.LoadFeeder.Isolation Isolation =>
            m_LoadDefaultsIec.Isolation.Translate<Cyravex.Plugin.Product.LoadFeeder.Isolation, Isolation>();
    }
}
