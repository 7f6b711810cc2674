/*
 * Gathers power-cable data for a set of axes and wraps it in a line-module data provider backed by
 * the cable database adapter. For each axis id, the project supplies the axis and the
 * selected-motor factory supplies motor info. The axis's cable supplies a total power-cable length
 * and a cable count. Each axis becomes one context holding these three values.
 */
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;

namespace Desktop.Cable.Infrastructure.Factories
{
    public class CableDataForLineModuleFactory : ICableDataForLineModuleFactory
    {
        private IReadOnlyProject Project { get; }
        private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
        private IDBAdapterForCables DbAdapterForCables { get; }

        /// <summary>
        /// Every dependency is required, so a null argument throws ArgumentNullException at
        /// construction instead of on first use.
        /// </summary>
        public CableDataForLineModuleFactory(IReadOnlyProject project,
            ISelectedMotorInfoFactory selectedMotorInfoFactory, 
            IDBAdapterForCables dbAdapterForCables)
        {
            Project = project ?? throw new ArgumentNullException(nameof(project));
            SelectedMotorInfoFactory = selectedMotorInfoFactory ?? throw new ArgumentNullException(nameof(selectedMotorInfoFactory));
            DbAdapterForCables = dbAdapterForCables ?? throw new ArgumentNullException(nameof(dbAdapterForCables));
        }

        /// <summary>
        /// The input is enumerated once and produces one context per id, in input order. A repeated
        /// id adds a repeated context, and an empty sequence gives a provider with no contexts.
        /// </summary>
        public ICableDataForLineModule GetCableDataProviderForLineModule(IEnumerable<string> axesToConsider)
        {
            if (axesToConsider == null)
            {
                throw new ArgumentNullException(nameof(axesToConsider));
            }

            IList<PowerCableContextForOneAxis> powerCableContexts = new List<PowerCableContextForOneAxis>();
            foreach (var axisToConsider in axesToConsider)
            {
                IReadOnlyAxis axis = Project.GetAxis(axisToConsider);
                powerCableContexts.Add(CreatePowerCableContextForAxis(axis));
            }

            return new CableDataProviderForLineModule(DbAdapterForCables, powerCableContexts);
        }

        
        /// <summary>
        /// A null axis (an id the project does not know) hands a null id to the selected-motor
        /// factory and gives a context with no cable length and no extensions.
        /// </summary>
        internal PowerCableContextForOneAxis CreatePowerCableContextForAxis(IReadOnlyAxis axis)
        {
            var selectedMotorInfo =
                SelectedMotorInfoFactory.GetSelectedMotorInfo(axis?.Id);

            // Length and count come from one call on the cable. A null cable gives (0, 0).
            var (cableLength, cableCount) = GetCableLengthsAndNumberExtensions(axis?.GetCable());

            return new PowerCableContextForOneAxis(selectedMotorInfo, cableLength, cableCount);
        }

        /// <summary>
        /// Gets the cable length of the required power cable path
        /// Afterwards it adds the minimum required cable lengths of every extension.
        /// </summary>
        /// <returns>The total calculated minimum length of all required cables.
        /// And the number of cables</returns>
        internal static (double totalLength, int cableCount) GetCableLengthsAndNumberExtensions(IReadOnlyCable cableAdapter)
        {
            if (cableAdapter == null)
            {
                return (0d, 0);
            }

            double totalLength = 0;
            // A missing link anywhere in the min-length chain counts as 0 before the article
            // lookup; the same holds for the four segments below.
            var baseCableMinLength = cableAdapter.GetPowerBasicCableMinLength()?.DomainValue?.Value ?? 0;
            // Only the base cable passes true as the first argument to GetRelevantCableLength. The
            // adapter cable and the three extensions pass false.
            var baseCableLength = CableArticleInformation.GetRelevantCableLength(true, baseCableMinLength,
                cableAdapter.GetPowerConnectionBasicCableArticle());
            
            var adapterCableMinLength =
                cableAdapter.GetPowerAdapterCableMinLength()?.DomainValue?.Value ?? 0;
            var adapterCableLength = CableArticleInformation.GetRelevantCableLength(false, adapterCableMinLength,
                cableAdapter.GetPowerConnectionAdapterCableArticle());
            
            var firstExtensionLength =
                cableAdapter.GetPowerFirstExtensionCableMinLength()?.DomainValue?.Value ?? 0;
            var firstExtensionCableLength = CableArticleInformation.GetRelevantCableLength(false, firstExtensionLength,
                cableAdapter.GetPowerConnectionFirstExtensionCableArticle());
            
            var secondExtensionLength =
                cableAdapter.GetPowerSecondExtensionCableMinLength()?.DomainValue?.Value ?? 0;
            var secondExtensionCableLength = CableArticleInformation.GetRelevantCableLength(false, secondExtensionLength,
                cableAdapter.GetPowerConnectionSecondExtensionCableArticle());
            
            var thirdExtensionLength =
                cableAdapter.GetPowerThirdExtensionCableMinLength()?.DomainValue?.Value ?? 0;
            var thirdExtensionCableLength = CableArticleInformation.GetRelevantCableLength(false, thirdExtensionLength,
                cableAdapter.GetPowerConnectionThirdExtensionCableArticle());;
            
            // A segment whose relevant length is null adds 0. For example, base 5, adapter null,
            // first extension 2 and the other two null give a total of 7. Because totalLength
            // starts at 0, the += just stores the sum.
            totalLength += (baseCableLength ?? 0) + (adapterCableLength ?? 0)+
                           (firstExtensionCableLength ?? 0) + (secondExtensionCableLength ?? 0)+
                           (thirdExtensionCableLength ?? 0);
            var cableSegmentationType = cableAdapter.GetPowerCableSegmentationType();
            // The count comes from the segmentation type, not from how many segments have lengths,
            // and a null type gives 0. For example, 2 extensions plus an adapter cable give 3. The
            // base cable is never counted.
            var cableCount = cableSegmentationType?.ExtensionCount() ?? 0;
            if (cableSegmentationType?.HasAdapterCable() ?? false)
            {
                cableCount++;
            }

            return (totalLength, cableCount);
        }
    }
}
