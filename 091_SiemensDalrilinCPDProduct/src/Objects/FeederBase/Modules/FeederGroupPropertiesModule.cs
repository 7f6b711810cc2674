/*
 * Base for feeder property modules in the "properties" category. The title comes from a text id
 * looked up per culture. The module is visible for any non-null group. It provides no view model,
 * ignores change and hide notifications, and shows equipment identifiers in location-unit mode.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules
{
    public abstract class FeederGroupPropertiesModule : CustomGroupPropertiesModule
    {
        private readonly string m_Id_Titel;

        public override string Category => "properties";

        protected FeederGroupPropertiesModule(string idTitel)
        {
            m_Id_Titel = idTitel;
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            // Visibility depends only on a group being present, not on its contents.
            return group is not null;
        }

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

        /// <summary>
        /// Returns no view model, so no properties view model is created when the module is shown.
        /// </summary>
        public override INotifyPropertyChanged? OnShow(IReadOnlyExtensibleGroup group)
        {
            return null;
        }

        /// <summary>
        /// Returns a new details object on each call, with the identifier display mode fixed to
        /// location unit.
        /// </summary>
        public override IGroupDetails GetGroupDetails(IReadOnlyExtensibleGroup group)
        {
            return new GroupDetails()
            {
                EquipmentIdentifierDisplayMode = EquipmentIdentifierDisplayMode.LocationUnit
            };
        }
    }
}
