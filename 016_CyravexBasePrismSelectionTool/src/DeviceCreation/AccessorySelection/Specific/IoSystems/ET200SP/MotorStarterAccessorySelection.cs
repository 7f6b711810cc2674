/*
 * Connects the motor starter configuration to the accessory flow. It persists up to nine radio and
 * dropdown options, returns each selected article that has an MLFB, and decides whether a cached
 * choice can be reused. Fail-safe motor starters and implausible cached sets always reopen the
 * configurator.
 */
using System.Linq;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using System.Collections.Generic;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.ValueObjects.ModuleAccessories;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP
{
    internal class MotorStarterAccessorySelection : AccessorySelectionMaster<MotorStarterConfiguration, MotorStarterPageReferer>
    {
        public MotorStarterAccessorySelection(ITstServiceWrapper tstServiceWrapper, IArticle forArticle, Device device, Slot targetSlot, string accessoryType) : base(tstServiceWrapper, forArticle, device, targetSlot, accessoryType)
        {
        }

        protected override void ConfigureOptionsToPersist(MotorStarterConfiguration configuration)
        {
            // index advances for every option, null ones included, so each option keeps a fixed
            // number from 1 to 9. For example, with the fail-safe option null, the base unit type
            // selection is still persisted as 2.
            int index = 1;
            PersistIfAvailable(configuration.FailSafeShutDownRadioButtonSelection);

            PersistIfAvailable(configuration.BaseUnitTypeRadioButtonSelection);
            PersistIfAvailable(configuration.BaseUnitDropdownSelection);

            PersistIfAvailable(configuration.FanRadioButtonSelection);
            PersistIfAvailable(configuration.FanDropdownSelection);

            PersistIfAvailable(configuration.AdditionalDiModuleRadioButtonSelection);
            PersistIfAvailable(configuration.AdditionalDiModuleDropdownSelection);

            PersistIfAvailable(configuration.AdditionalMountingRadioButtonSelection);
            PersistIfAvailable(configuration.AdditionalMountingDropdownSelection);

            // Ends the method before the local function declaration below.
            return;

            void PersistIfAvailable(IConfigurationPart option)
            {
                if (option != null)
                {
                    Persist(option, index);
                }
                index++;
            }
        }

        public override IEnumerable<Article> Result()
        {
            // Articles with a null or empty MLFB are dropped from the result.
            return Configuration.SelectedArticles().Where(a => !string.IsNullOrEmpty(a.Mlfb));
        }

        public override AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection)
        {
            // The fail-safe check comes first, so a fail-safe starter never reuses a cached
            // selection.
            if (IsFailsafeMotorStarter)
            {
                return AccessorySelectionContextAction.OpenConfigurator();
            }

            if (Et200SpHelper.IsImplausibleAccessorySelection(TstServiceWrapper.ProductService, TargetSlot, cachedSelection.AccessoryMlfbs))
            {
                return AccessorySelectionContextAction.OpenConfigurator();
            }

            return base.ResolveActionForCachedSelection(cachedSelection);
        }

        private bool IsFailsafeMotorStarter => AccessoryType == "ET200SP_MotorStarter_FailSafe";
    }
}
