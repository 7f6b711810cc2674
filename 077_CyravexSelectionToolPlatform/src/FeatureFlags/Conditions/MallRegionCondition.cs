/*
 * Condition that is true when the commercial service's mall region names the same country as the
 * stored region code. The code is kept as a string for serialization and turned into a RegionInfo
 * lazily.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract]
    public class MallRegionCondition : ConditionBase
    {
        public MallRegionCondition(string regionCode)
        {
            RegionCode = regionCode;
        }

        /// <summary>
        /// RegionCode takes the RegionInfo's Name, so the string form stays in step with the cached
        /// object.
        /// </summary>
        public MallRegionCondition(RegionInfo regionCode)
        {
            _regionInfo = regionCode;
            RegionCode = _regionInfo.Name;
        }

        public MallRegionCondition()
        {
        }

        [DataMember]
        public string RegionCode { get; set; }

        private RegionInfo _regionInfo;

        public RegionInfo RegionInfo
        {
            get
            {
                // Built on first access, and rebuilt here after deserialization because the cache
                // is not a data member. An unknown code makes the RegionInfo constructor throw.
                return _regionInfo ?? (_regionInfo = new RegionInfo(RegionCode));
            }
        }

        /// <inheritdoc cref="ConditionBase.Evaluate" />
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            string mallRegion = serviceLocator.GetInstance<ICommercialService>().GetMallRegion();

            if (string.IsNullOrWhiteSpace(mallRegion))
            {
                return false;
            }
            RegionInfo regionInfo = new RegionInfo(mallRegion);

            // Only two-letter ISO names are compared, so a stored "de-DE" and a mall region "DE"
            // both reduce to "DE" and match.
            return RegionInfo.TwoLetterISORegionName.Equals(regionInfo.TwoLetterISORegionName, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return $"(MallRegion == {RegionCode})";
        }
    }
}
