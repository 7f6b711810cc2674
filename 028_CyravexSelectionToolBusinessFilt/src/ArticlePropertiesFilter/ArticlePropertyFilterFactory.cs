/*
 * Maps a device type id to the filter that tailors article property items for that device type.
 * Several families get dedicated classes, others share ConfigurableArticlePropertiesFilter with a
 * chosen set of filter actions, and a group of panel types shares the extension-unit filter. Ids
 * are matched by exact, case-sensitive string comparison, and each call builds a new instance.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter.Utils;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

public class ArticlePropertyFilterFactory
{
    /// <summary>
    /// Each array of actions is indexed by setting name, so two actions with the same name would
    /// make the ConfigurableArticlePropertiesFilter constructor throw ArgumentException.
    /// </summary>
    public static IArticlePropertyFilter GetArticlePropertyFilter(string deviceTypeId)
    {
        // Null and unknown ids reach the discard arm, whose filter has no actions and passes every
        // property whose conditions hold.
        return deviceTypeId switch
        {
            "ET200_S"
                => new ArticlePropertyFilterEt200S(),
            "ET200_SP"
                => new ArticlePropertyFilterEt200Sp(),
            "ET200_BL"
                => new ArticlePropertyFilterEt200Bl(),
            "ET200_SP_HA"
                => new ArticlePropertyFilterEt200SpHa(),
            "ET200_PRO"
                => new ArticlePropertyFilterEt200Pro(),
            "ET200_M"
                => new ArticlePropertyFilterEt200M(),
            "ET200_AL"
                => new ArticlePropertyFilterEt200Al(),
            "ET200_ECOPN"
                or "LOGO8"
                or "S7_300"
                or "S7_400"
                => new ConfigurableArticlePropertiesFilter(new[]
                                                           {
                                                               FilterActions.SumCurrent,
                                                               FilterActions.Dc24VInfeed
                                                           }),
            "S7_1200"
                or "S7_1200_G2"
                => new ConfigurableArticlePropertiesFilter(new[]
                                                           {
                                                               FilterActions.SumCurrent,
                                                           }),
            "S7_1500"
                or "ET200_MP"
                => new ConfigurableArticlePropertiesFilter(new[]
                                                           {
                                                               FilterActions.SumCurrentS71500Et200Mp,
                                                               FilterActions.SupplyVoltageConnectedEt200Mp,
                                                               FilterActions.Dc24VInfeedS71500Et200Mp,
                                                               FilterActions.RackLengthForActiveBackplaneBusSlotCount,
                                                           }),
            "ExtensionUnit"
            or "ComfortPanelPro"
            or "PanelIpc477DPro"
            or "PanelIpc477EPro"
            or "PanelIpc277Gpro"
            or "UnifiedComfortPanelPro"
            or "PanelIpcPX-39APro"
                => new ArticlePropertyFilterExtensionUnit(new LabelTypePossibleValuesGenerator()),
            _
                => new ConfigurableArticlePropertiesFilter(Enumerable.Empty<FilterAction>())
        };
    }
}
