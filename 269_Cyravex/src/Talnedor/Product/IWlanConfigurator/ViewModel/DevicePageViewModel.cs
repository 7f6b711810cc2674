/*
 * Builds the view model for the device page and owns one DeviceViewModel for the page's device
 * composition. Refresh and Reset pass straight on to that child. Refresh also subscribes to
 * culture changes, and Reset unsubscribes, so that the Compatibility text is read again in the new
 * language. The compatibility link and its caption are looked up through the service wrapper each
 * time the property is read.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel
{
	public sealed class DevicePageViewModel : IwlanPageViewModelBase
	{
		private readonly ServiceWrapper _serviceWrapper;

		public DevicePageViewModel(IUserSelectionConfiguratorCore core, ServiceWrapper serviceWrapper, IStateMachineClientBusiness stateMachineClientBusiness)
			: base(core, core.GetPage("DevicePage"), "IwlanConfigurator", null)
		{
			_serviceWrapper = serviceWrapper;
			// The device composition is looked up by name among the page's option groups and given
			// to the child view model together with the page name.
			var device = GetOptionGroup("DeviceComposition");
			DeviceComposition = new DeviceViewModel(Core, serviceWrapper, device, "DevicePage", stateMachineClientBusiness);
		}

		[UserSelectionBoolOptionAttribute("AntennaConnectionCountWarning")]
		public YesNoOptionViewModel AntennaConnectionCountWarningOption { get; set; }

		public DeviceViewModel DeviceComposition { get; set; }

		public IEnumerable<Tuple<string, string>> CountryCompatibilityLinks
		{
			get
			{
				// Yields a single pair: the link caption first, then the link target.
				var text = _serviceWrapper.GetProgramText("IwlanConfigurator.SystemConfiguratorPage.CountryCompatibility.LinkText");
				return new List<Tuple<string, string>>
				{
					new Tuple<string, string>(text, _serviceWrapper.GetProgramText("IwlanConfigurator.SystemConfiguratorPage.CountryCompatibility.Link"))
				};
			}
		}

		/// <summary>
		/// The doubled braces leave a literal "{0}" after the localized text, so the view can fill
		/// in a value later.
		/// </summary>
		public string Compatibility => $"{TextProvider.GetText("IwlanConfigurator.SystemConfiguratorPage.CountryCompatibility")}{{0}}";

		[UserSelectionBoolOptionAttribute("KeyPlugWarning")]
		public YesNoOptionViewModel KeyPlugWarningOption { get; set; }

		public override void Refresh()
		{
			base.Refresh();

			DeviceComposition.Refresh();

			// Removing the handler before adding it means repeated Refresh calls leave only one
			// subscription.
			Core.LocaleAppComponent.CultureChanged -= LocaleAppComponent_CultureChanged;
			Core.LocaleAppComponent.CultureChanged += LocaleAppComponent_CultureChanged;
		}

		public override void Reset()
		{
			DeviceComposition.Reset();
			base.Reset();

			// The subscription ends here, so a page that was reset raises no more Compatibility
			// changes.
			Core.LocaleAppComponent.CultureChanged -= LocaleAppComponent_CultureChanged;
		}

		private void LocaleAppComponent_CultureChanged(object sender, CultureEventArgs e)
		{
			RaisePropertyChanged("Compatibility");
		}
	}
}
