/*
 * Builds a power cable info provider for one axis by reading that axis's cable once and passing
 * the values it derives to the provider, along with the injected cable database adapter. The
 * private helpers all accept a null cable and return false or no length for it, so an axis without
 * a cable still yields a provider.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;
using Siemens.Sizer.Significance;

namespace Desktop.Cable.Infrastructure.Factories
{
    public class PowerCableInfoProviderFactory : Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage.IPowerCableInfoProviderFactory
    {
        public PowerCableInfoProviderFactory(IDBAdapterForCables dbAdapterForCables)
        {
            DbAdapterForCables = dbAdapterForCables;
        }
        public IDBAdapterForCables DbAdapterForCables { get; }

        /// <summary>
        /// Only the axis itself must be non-null. Its cable may be null, and then both flags are
        /// false, the length is null and the article ID stays empty.
        /// </summary>
        public IPowerCableInfoProvider Create(IReadOnlyAxis axis)
        {
            ArgumentNullException.ThrowIfNull(axis);

            IReadOnlyCable cable = axis.GetCable();

            bool isPowerConnectionDimensioned = GetIsPowerConnectionDimensioned(cable);
            bool isPowerCableSelected = GetIsPowerCableSelected(cable);
            SZDouble? powerCableLength = GetPowerCableLength(cable);
            string selectedArticleId = string.Empty;

            // Both flags must be true before reading the article. Because each flag is false for a
            // null cable, the cable is never dereferenced here when it is null. A missing article
            // or order number also leaves the ID empty.
            if (isPowerConnectionDimensioned && isPowerCableSelected)
            {
                selectedArticleId = cable.GetPowerConnectionBasicCableArticle()?.OrderNumber ?? string.Empty;
            }

            return new Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation.PowerCableInfoProvider(isPowerConnectionDimensioned, isPowerCableSelected,
                powerCableLength, selectedArticleId, DbAdapterForCables);
        }

        private static bool GetIsPowerConnectionDimensioned(IReadOnlyCable cable)
        {
            if (cable == null)
                return false;

            return cable.IsPowerConnectionSelectionStored();
        }

        private static bool GetIsPowerCableSelected(IReadOnlyCable cable)
        {
            if (cable == null)
                return false;
         
            // Any segmentation type other than NoCable counts as a selected cable.
            return !(cable.GetPowerCableSegmentationType() == CableSegmentationType.NoCable);
        }

        private static SZDouble? GetPowerCableLength(IReadOnlyCable cable)
        {
            if (cable == null)
                return default;
            
            // The length only has a value once a power connection selection is stored. Otherwise,
            // like a null cable, it returns null.
            if (!cable.IsPowerConnectionSelectionStored())
                return default;

            var segmentationType = cable.GetPowerCableSegmentationType();
            // With NoCable, the minimum basic cable length stands in, or zero if it is absent.
            if (segmentationType == CableSegmentationType.NoCable)
                return cable.GetPowerBasicCableMinLength()?.DomainValue ?? new SZDouble(0d);

            var cableLength = 0d;

            // The total adds up to five articles, and each missing article adds zero. For example,
            // a basic article of 5 and a first extension of 10 give 15.
            cableLength += cable.GetPowerConnectionBasicCableArticle()?.CableLength.Value ?? 0d;
            cableLength += cable.GetPowerConnectionAdapterCableArticle()?.CableLength.Value ?? 0d;
            cableLength += cable.GetPowerConnectionFirstExtensionCableArticle()?.CableLength.Value ?? 0d;
            cableLength += cable.GetPowerConnectionSecondExtensionCableArticle()?.CableLength.Value ?? 0d;
            cableLength += cable.GetPowerConnectionThirdExtensionCableArticle()?.CableLength.Value ?? 0d;


            return new SZDouble(cableLength);
        }
    }
}
