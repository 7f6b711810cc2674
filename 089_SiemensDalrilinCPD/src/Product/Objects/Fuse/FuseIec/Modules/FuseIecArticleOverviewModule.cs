/*
 * Supplies a module in the "configurator" category whose title comes from the text provider. It is
 * visible for every device, and each time it is shown it builds a new
 * FuseIecArticleOverviewViewModel for that device with the injected service container.
 */
using System.Globalization;
using System.ComponentModel;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules
{
    public class FuseIecArticleOverviewModule : FuseIecArticleOverviewModuleBase
    {
        /// <summary>
        /// Each read of this property builds a fresh instance through the private constructor,
        /// which leaves m_Service unset (null).
        /// </summary>
        public static FuseIecArticleOverviewModule ReferenceInstance => new FuseIecArticleOverviewModule();

        public override string Category { get; } = "configurator";

        private FuseIecArticleOverviewModule()
        {
        }

        private readonly ICpdServiceContainer m_Service;

        public FuseIecArticleOverviewModule(ICpdServiceContainer service)
        {
            m_Service = service;
        }

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("AccessoriesArticleOverview", culture);
        }

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return true;
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            return new FuseIecArticleOverviewViewModel(device, m_Service);
        }
    }
}
