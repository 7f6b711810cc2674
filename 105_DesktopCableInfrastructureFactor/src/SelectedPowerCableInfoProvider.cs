/*
 * Answers questions about the power cable of a single axis on demand. It reads the axis's cable
 * again on each call, so the answers follow later changes to that cable. The length rules are the
 * same as the factory's: null without a cable or a stored selection, the minimum basic length for
 * NoCable, and otherwise the sum of the articles.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Cable.Infrastructure.Factories
{   
    public class SelectedPowerCableInfoProvider : Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage.ISelectedPowerCableInfoProvider
    {
        public SelectedPowerCableInfoProvider(IReadOnlyAxis axis)
        {
            Axis = axis;
        }
       
        public IReadOnlyAxis Axis { get; }

        /// <summary>
        /// A missing cable counts as not dimensioned.
        /// </summary>
        public bool GetIsPowerConnectionDimensioned()
        {
            IReadOnlyCable cable = Axis.GetCable();
            return cable?.IsPowerConnectionSelectionStored() ?? false;
        }

        /// <summary>
        /// A null cable returns null. So does a cable whose power connection selection is not
        /// stored.
        /// </summary>
        public SZDouble? GetPowerCableLength()
        {
            IReadOnlyCable cable = Axis.GetCable();
            if (cable == null)
                return default;

            // Only relevant for dimensioned power cables
            if (cable == null || !cable.IsPowerConnectionSelectionStored())
                return default;

            CableSegmentationType? segmentationType = cable.GetPowerCableSegmentationType();
            // With NoCable, it falls back to the minimum basic length, or zero if that is absent.
            if (segmentationType == CableSegmentationType.NoCable)
                return cable.GetPowerBasicCableMinLength()?.DomainValue ?? new SZDouble(0d);

            var cableLength = 0d;

            // Missing articles add zero. For example, a basic article of 3 and an adapter of 2
            // give 5.
            cableLength += cable.GetPowerConnectionBasicCableArticle()?.CableLength.Value ?? 0d;
            cableLength += cable.GetPowerConnectionAdapterCableArticle()?.CableLength.Value ?? 0d;
            cableLength += cable.GetPowerConnectionFirstExtensionCableArticle()?.CableLength.Value ?? 0d;
            cableLength += cable.GetPowerConnectionSecondExtensionCableArticle()?.CableLength.Value ?? 0d;
            cableLength += cable.GetPowerConnectionThirdExtensionCableArticle()?.CableLength.Value ?? 0d;

            return new SZDouble(cableLength);
        }
    }    
}
