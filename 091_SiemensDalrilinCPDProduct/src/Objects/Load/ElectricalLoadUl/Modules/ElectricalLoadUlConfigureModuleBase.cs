/*
 * Same behaviour as the IEC configure base, for UL loads. The class is not abstract, but its only
 * constructor is protected, so only derived types can create instances. The title comes from the
 * Configure text, visibility is true for any device, and OnShow returns no view model.
 */
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Modules
{
    public class ElectricalLoadUlConfigureModuleBase : ElectricalLoadConfigureModule
    {
        private readonly string m_Id_Title;
        protected ElectricalLoadUlConfigureModuleBase()
        {
            // Text id that GetTitle resolves through TextProvider for the requested culture.
            m_Id_Title = "Configure";
        }

        public override System.ComponentModel.INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            return null;
        }
        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText(m_Id_Title, culture);
        }

        public override void OnChange(System.ComponentModel.INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(System.ComponentModel.INotifyPropertyChanged viewModel)
        {
        }

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return true;
        }
    }
}
