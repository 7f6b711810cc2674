/*
 * Base for feeder configurator modules. It sits in the "configurator" category, is always visible,
 * and takes its title from a text id looked up per culture. Change and hide notifications are
 * ignored.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules
{
    public abstract class FeederConfigureModule : PluginGroupModule
    {
        private readonly string m_Id_Titel;

        public override string Category { get; } = "configurator";

        protected FeederConfigureModule(string idTitel)
        {
            m_Id_Titel = idTitel;
        }

        /// <summary>
        /// The text id is fixed when the object is built. Only the culture changes the result.
        /// </summary>
        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText(m_Id_Titel, culture);
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return true;
        }
    }
}
