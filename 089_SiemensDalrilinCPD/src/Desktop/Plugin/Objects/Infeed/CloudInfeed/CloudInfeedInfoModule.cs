/*
 * Supplies an info panel for a plugin group. Its title is the "Infeed" text for the requested
 * culture, and it is visible for every group. Each show creates a new CloudInfeedInfoViewModel
 * from the group and from the text provider and graph captured at construction. Graph changes and
 * hiding need no handling here.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Infeed.CloudInfeed
{
    public class CloudInfeedInfoModule : PluginGroupModule
    {
        private readonly ITextProvider? m_TextProvider;
        private readonly IReadOnlyGraph m_Graph;

        public CloudInfeedInfoModule(ITextProvider textProvider, IReadOnlyGraph graph)
        {
            m_TextProvider = textProvider;
            m_Graph = graph;
        }

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("Infeed", culture);
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return true;
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // A new view model is built on every show, so no view state is kept between showings.
            return new CloudInfeedInfoViewModel(group, m_TextProvider, m_Graph);
        }
    }
}
