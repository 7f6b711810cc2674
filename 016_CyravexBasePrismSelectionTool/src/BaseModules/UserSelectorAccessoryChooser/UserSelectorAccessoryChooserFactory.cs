/*
 * Turns an accessory-chooser type string into a ready main view model. CreateAssistantViewModel
 * first builds a configurator core through CreateCore. It then builds the matching page view model
 * over that core through GetPageVm and wraps it in AccessoryChooserMainViewModel. Both private
 * methods switch on the same type strings: the two EnergyTransformer selectors and four Ups8600
 * variants. A new type must therefore be added to both methods, or one of them throws
 * UserSelectorAccessoryChooserException. Services are resolved once in the constructor and shared
 * by every core this instance creates.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser
{
    public class UserSelectorAccessoryChooserFactory
    {
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IUserSelectionService _userSelectionService;

        /// <summary>
        /// Every collaborator except the dialog service comes from ServiceLocator.Current, so the
        /// locator must be configured before this constructor runs. The resolved instances are
        /// reused for each core built later.
        /// </summary>
        public UserSelectorAccessoryChooserFactory(IDialogService dialogService)
        {
            _changeTrackingService = ServiceLocator.Current.GetInstance<IChangeTrackingService>();
            _textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            _waitingPopUpService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
            _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            _dialogService = dialogService;
            _userSelectionService = ServiceLocator.Current.GetInstance<IUserSelectionService>();
        }

        public AccessoryChooserMainViewModel CreateAssistantViewModel(string userSelectorAccessoryChooserType,
            IUserSelectionPersistenceManager persistenceManager)
        {
            // The core is created first because the page view model reads core.Model to find its
            // composition. An unknown type string makes CreateCore throw before any page is looked
            // up.
            var core = CreateCore(userSelectorAccessoryChooserType, persistenceManager);

            return new AccessoryChooserMainViewModel(GetPageVm(userSelectorAccessoryChooserType, core));
        }

        /// <summary>
        /// Picks the page view model and its composition from the core's model. The type string
        /// must be one that CreateCore accepted.
        /// </summary>
        private AccessorySelectorPageViewModelBase GetPageVm(string userSelectorAccessoryChooserType,
            IUserSelectionConfiguratorCore core)
        {
            if (userSelectorAccessoryChooserType == "EnergyTransformer400VSelector" ||
                userSelectorAccessoryChooserType == "EnergyTransformer480VSelector")
            {
                // Both transformer voltages share the composition named "Page"; the type string
                // reached the core earlier, through EnergyTransformerSelectorFactory in
                // CreateCore.
                var compostion = EnergyTransformerSelector.Core.StructureHelper.GetPage(core.Model, "Page");
                return new EnergyTransformerSelector.ViewModels.EnergyTransformerSelectorPageViewModel(core, compostion);
            }

            // True only for the two Buf PSU assistant variants; plain
            // "Ups8600Configurator_PsuAssistant" leaves it false.
            var isUpsBufAssistant = userSelectorAccessoryChooserType == "Ups8600ConfiguratorBuf_PsuAssistant"
                                    || userSelectorAccessoryChooserType ==
                                    "Ups8600ConfiguratorBufOnlyOneModule_PsuAssistant";

            if (userSelectorAccessoryChooserType == "Ups8600Configurator")
            {
                // The standalone configurator only ever uses the Ups-mode page.
                var compostion = Ups8600BatterySelector.StructureHelper.GetUps8600Page(core.Model, Psu8600PowerFailureBridgingSelectorMode.Ups);
                return new Ups8600BatterySelectorPageViewModel(core, compostion, _textAppComponent, true, false);
            }
            else if (userSelectorAccessoryChooserType == "Ups8600Configurator_PsuAssistant" || isUpsBufAssistant)
            {
                // Prefers the Buf-mode page and falls back to the Ups-mode page when
                // GetUps8600Page returns null, so a model without a Buf page still gets a page.
                var compostion =
                    Ups8600BatterySelector.StructureHelper.GetUps8600Page(core.Model, Psu8600PowerFailureBridgingSelectorMode.Buf) ??
                    Ups8600BatterySelector.StructureHelper.GetUps8600Page(core.Model, Psu8600PowerFailureBridgingSelectorMode.Ups);
                // Unlike the standalone case, the third flag is false here, and the fourth carries
                // isUpsBufAssistant; for example, it is true for
                // "Ups8600ConfiguratorBufOnlyOneModule_PsuAssistant".
                return new Ups8600BatterySelectorPageViewModel(core, compostion, _textAppComponent, false,
                    isUpsBufAssistant);
            }

            // Reached for any other string, including null, because == on strings compares values
            // and null matches none of them.
            throw new UserSelectorAccessoryChooserException("Unknown UserSelectorAccessoryChooser.");
        }

        private IUserSelectionConfiguratorCore CreateCore(string userSelectorAccessoryChooserType,
            IUserSelectionPersistenceManager persistenceManager)
        {
            if (userSelectorAccessoryChooserType == "EnergyTransformer400VSelector" ||
                userSelectorAccessoryChooserType == "EnergyTransformer480VSelector")
            {
                // The transformer factory needs the article's Mlfb. If Identifiable is not an
                // IArticle, the as-cast yields null and ThrowIfNull raises ArgumentNullException
                // named "Identifiable".
                var article = persistenceManager.Identifiable as IArticle;
                ArgumentNullException.ThrowIfNull(article, "Identifiable");
                var mlfb = article.Mlfb;
                var factory = new EnergyTransformerSelectorFactory(userSelectorAccessoryChooserType, mlfb);
                // The same factory object fills both factory parameters of the core.
                return new UserSelectionConfiguratorCore(persistenceManager, _changeTrackingService, factory, factory,
                    _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent, _dialogService, _userSelectionService, false);
            }

            var isUpsBufAssistant = userSelectorAccessoryChooserType == "Ups8600ConfiguratorBuf_PsuAssistant"
                                    || userSelectorAccessoryChooserType ==
                                    "Ups8600ConfiguratorBufOnlyOneModule_PsuAssistant";

            if (userSelectorAccessoryChooserType == "Ups8600Configurator" ||
                userSelectorAccessoryChooserType == "Ups8600Configurator_PsuAssistant" || isUpsBufAssistant)
            {
                // Only the OnlyOneModule variant counts one module, and that variant is also a Buf
                // assistant.
                var oneModule = userSelectorAccessoryChooserType == "Ups8600ConfiguratorBufOnlyOneModule_PsuAssistant";

                // Buf assistants get a Buf battery calculation for 1 or 2 modules. For example,
                // "Ups8600ConfiguratorBuf_PsuAssistant" gives oneModule false and so 2. The other
                // two types get the Ups calculation.
                var calculationService = isUpsBufAssistant
                    ? ServiceLocator.Current.GetInstance<ICalculationServiceLocator>()
                        .GetBatteryCalculationServiceForBuf(oneModule ? 1 : 2)
                    : ServiceLocator.Current.GetInstance<ICalculationServiceLocator>()
                        .GetBatteryCalculationServiceForUps();

                // The factory's mode matches the calculation service chosen above: Buf for the two
                // Buf assistants, Ups otherwise.
                var factory = new Ups8600BatterySelectorFactory(calculationService, _textAppComponent,
                    isUpsBufAssistant
                        ? Psu8600PowerFailureBridgingSelectorMode.Buf
                        : Psu8600PowerFailureBridgingSelectorMode.Ups);
                return new UserSelectionConfiguratorCore(persistenceManager, _changeTrackingService, factory, factory,
                    _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent, _dialogService, _userSelectionService, false);
            }

            throw new UserSelectorAccessoryChooserException("Unknown UserSelectorAccessoryChooserType.");
        }
    }
}
