/*
 * Holds, per simocode mlfb, the restriction groups that limit how many modules of which articles
 * may be plugged, and resolves lookups that miss. A key that is not found directly is retried as
 * the product's BasedOnMlfb property with dashes removed. Failing that, the lookup returns a
 * single group that allows nothing for any article. RelationsGroupsFor narrows the resolved list
 * to the groups covering one article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.SimocodeDerating.Factory
{
    public class SimocodeConfigurationTable : Dictionary<string, SimocodeMaxPluggedModuleRestrictionGroupList>,
        ISimocodeConfigurationTable
    {
        private readonly IProductService _productService;

        public SimocodeConfigurationTable(IProductService productService)
        {
            _productService = productService;
        }

        public new SimocodeMaxPluggedModuleRestrictionGroupList this[string simocodeMlfb]
        {
            get
            {
                if (ContainsKey(simocodeMlfb))
                {
                    return base[simocodeMlfb];
                }

                // The fallback list is built anew on each miss and never stored, so reads through
                // this indexer do not grow the dictionary.
                var basedOnMlfbValue = BasedOnMlfb(simocodeMlfb);
                if (!basedOnMlfbValue.IsNull && ContainsKey(basedOnMlfbValue.AsString()))
                {
                    return base[basedOnMlfbValue.AsString()];
                }

                // Fallback for the range of older simocodeMlfbs without any rules because they don't communicate with any Profibus modules anyway
                return new SimocodeMaxPluggedModuleRestrictionGroupList(simocodeMlfb)
                {
                    SimocodeMaxPluggedModuleRestrictionGroup.CantBePluggedForAnything()
                };
            }

            // Setting writes straight to the base dictionary and replaces any existing entry for
            // that exact key.
            set => base[simocodeMlfb] = value;
        }

        private ValueWithUnit BasedOnMlfb(string simocodeMlfb)
        {
            var mlfb = _productService.GetArticlePropertyValue(Model.Mlfbs.FormatMlfbForTst(simocodeMlfb), "BasedOnMlfb");

            if (mlfb.IsNull)
            {
                return mlfb;
            }

            return ValueWithUnit.Create(ParseMlfb(mlfb.AsString()), Unit.String);
        }

        private string ParseMlfb(string mlfb)
        {
            // Removes every dash, so "AB-12-C" becomes "AB12C" before it is used as a key.
            return mlfb.Replace("-", "");
        }

        public IEnumerable<SimocodeMaxPluggedModuleRestrictionGroup> RelationsGroupsFor(string simocodeMlfb,
            string articleMlfb)
        {
            return this[simocodeMlfb].Where(group => group.IsForArticle(articleMlfb));
        }
    }
}
