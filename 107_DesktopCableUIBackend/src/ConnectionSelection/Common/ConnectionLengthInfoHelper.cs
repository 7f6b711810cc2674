/*
 * Builds a length summary for one cable selection, with one entry each for the basic cable, the
 * adapter cable and three extension slots. GetConnectionLengthInfos calls one getter per part.
 * Each getter uses the segmentation type, and for basic and extension parts the power-connection
 * flag, to decide whether the part applies; if it does not, the getter returns an empty entry.
 * Otherwise it pairs the part's hyphen-free order number with the minimum length from
 * GetMinimumLength4CableType. The selection and the flag are fixed at construction.
 */
using System;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public class ConnectionLengthInfoHelper
    {
        
        /// <summary>
        /// A null selection is rejected here, so the getters below read
        /// CableSelection.CableSegmentationType without a null check.
        /// </summary>
        public ConnectionLengthInfoHelper(bool isPowerConnection, CableSelection cableSelection)
        {
            if (cableSelection == null)
            {
                throw new ArgumentNullException("cableSelection");
            }
            this.IsPowerConnection = isPowerConnection;
            this.CableSelection = cableSelection;
        }

        public bool IsPowerConnection { get;}

        
        public CableSelection CableSelection { get; }

        public ConnectionLengthInfos GetConnectionLengthInfos()
        {
            // The part infos are passed by position after the segmentation type: basic, adapter,
            // then extensions one to three.
            var result = new ConnectionLengthInfos(CableSelection.CableSegmentationType,
                this.GetLengthInfo4BasicCable(),
                this.GetLengthInfo4AdapterCable(),
                this.GetLengthInfo4ExtensionCable(ArticleAtConnectionType.FirstExtensionCable),
                this.GetLengthInfo4ExtensionCable(ArticleAtConnectionType.SecondExtensionCable),
                this.GetLengthInfo4ExtensionCable(ArticleAtConnectionType.ThirdExtensionCable));
            return result;
        }

        internal ConnectionPartLengthInfo GetLengthInfo4BasicCable()
        {
            // A power connection gets a basic-cable entry even when the segmentation has no basic
            // cable. In that case the article number stays empty, because the check below also
            // requires HasBasicCable, but the minimum length is still reported.
            if (!CableSelection.CableSegmentationType.HasBasicCable() && !IsPowerConnection)
            {
                return ConnectionPartLengthInfo.Empty();
            }

            // If CableArticles is null, articleInfo becomes null and the number stays empty. If
            // several articles match, Find returns the first one.
            var articleInfo = CableSelection.CableArticles?.Find(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);
            var articleNumber = string.Empty;
            if (CableSelection.CableSegmentationType.HasBasicCable() && articleInfo != null)
            {
                articleNumber = ArticleWithQuantity.RemoveHyphens(articleInfo.OrderNumber);
            }
            return new ConnectionPartLengthInfo(GetMinimumLength4CableType(ArticleAtConnectionType.BasicCable), articleNumber);
        }

        internal ConnectionPartLengthInfo GetLengthInfo4AdapterCable()
        {
            // Unlike the basic cable, the adapter entry depends only on the segmentation type and
            // not on IsPowerConnection.
            if (!CableSelection.CableSegmentationType.HasAdapterCable())
            {
                return ConnectionPartLengthInfo.Empty();
            }
            var articleInfo = CableSelection.CableArticles?.Find(x => x.ArticleAtConnectionType == ArticleAtConnectionType.AdapterCable);
            var articleNumber = string.Empty;
            if (CableSelection.CableSegmentationType.HasAdapterCable() && articleInfo != null)
            {
                articleNumber = ArticleWithQuantity.RemoveHyphens(articleInfo.OrderNumber);
            }

            return new ConnectionPartLengthInfo(GetMinimumLength4CableType(ArticleAtConnectionType.AdapterCable), articleNumber);
        }

        internal ConnectionPartLengthInfo GetLengthInfo4ExtensionCable(ArticleAtConnectionType type)
        {
            if (!CableSelection.CableSegmentationType.HasCable() && !IsPowerConnection)
            {
                return ConnectionPartLengthInfo.Empty();
            }
            // The second gate passes the segmentation's extension count to IsExtensionRelevant, so
            // a slot can be skipped even for a power connection.
            if (!type.IsExtensionRelevant(CableSelection.CableSegmentationType.ExtensionCount()))
            {
                return ConnectionPartLengthInfo.Empty();
            }

            var articleInfo = CableSelection.CableArticles?.Find(x => x.ArticleAtConnectionType == type);
            // When an article exists, its number is used without checking the segmentation type
            // again.
            var articleNumber = articleInfo == null ? string.Empty : ArticleWithQuantity.RemoveHyphens(articleInfo.OrderNumber);

            return new ConnectionPartLengthInfo(GetMinimumLength4CableType(type), articleNumber);
        }

        internal SZDouble? GetMinimumLength4CableType(ArticleAtConnectionType cableType)
        {
            // Each of the five part types maps to its own minimum-length property, and a missing
            // property gives null. Any other type throws, so callers must pass only these five.
            switch (cableType)
            {
                case ArticleAtConnectionType.BasicCable:
                    return CableSelection?.BasicCableMinimumLength?.DomainValue;
                case ArticleAtConnectionType.AdapterCable:
                    return CableSelection?.AdapterCableMinimumLength?.DomainValue;
                case ArticleAtConnectionType.FirstExtensionCable:
                    return CableSelection?.ExtensionCableOneMinimumLength?.DomainValue;
                case ArticleAtConnectionType.SecondExtensionCable:
                    return CableSelection?.ExtensionCableTwoMinimumLength?.DomainValue;
                case ArticleAtConnectionType.ThirdExtensionCable:
                    return CableSelection?.ExtensionCableThreeMinimumLength?.DomainValue;
                default:
                    throw new InvalidOperationException();
            }
        }

    }
}
