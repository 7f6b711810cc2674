// Base of the modular-device configurator's details areas (article summary, article properties, checks, unplugged
// articles): missing from the tree, written from its subclasses and MasterConfiguratorViewModel, which shows one area at
// a time and refreshes it with the area's additional information.
using System;
using Cyravex.Base.Locale;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator
{
    public abstract class DetailsViewModelBase : MdcBaseViewModel
    {
        protected DetailsViewModelBase(string headerId)
        {
            HeaderId = headerId;
        }

        /// <summary>The text id of the area's header.</summary>
        public string HeaderId { get; }

        public string Header => ServiceHelper.LocaleText.GetText(HeaderId);

        /// <summary>Shows the area for the given information (an article, a violation type); the base refreshes it.</summary>
        public new virtual void Refresh(object additionalInfos)
        {
            Refresh();
        }

        internal override void RegistEvents()
        {
            base.RegistEvents();
            ServiceHelper.CultureService.CultureChanged += OnLocalCultureChanged;
        }

        internal override void UnregistEvents()
        {
            base.UnregistEvents();
            ServiceHelper.CultureService.CultureChanged -= OnLocalCultureChanged;
        }

        internal virtual void OnLocalCultureChanged(object sender, CultureEventArgs cultureEventArgs)
        {
            RaisePropertyChanged(nameof(Header));
        }
    }
}
