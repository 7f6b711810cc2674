/*
 * Keeps the safe kinematics options consistent with the selected controller type whenever Type,
 * SafeKinematics or SafeKinematicsVersion changes. Only failsafe controller types may use safe
 * kinematics; for any other type the checkbox is cleared and hidden. The chosen version key is
 * then mapped to an article number and written to SafeKinematicsMlfb. SoftwareControllerArticles
 * turns that value into an article.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Triggers SafeKinematics change.
    /// </summary>
    internal class SafeKinematicsChanged : ProductsConfiguratorTriggeredAction
    {
        /// <summary>
        /// Creates a new instance of the <see cref="SafeKinematicsChanged"/> class.
        /// </summary>
        public SafeKinematicsChanged(ProductsConfiguratorMetaInfos metaInfos) 
            : base(metaInfos)
        {
        }

        /// <inheritdoc/>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Type";
                yield return "SafeKinematics";
                yield return "SafeKinematicsVersion";
            }
        }

        /// <inheritdoc/>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalBool safeKinematicsOption = SoftwareControllerConfiguratorStructureHelper.GetSafeKinematicsOption(model);
            UserSelectionConfiguratorOptionalString safeKinematicsMlfbOption = SoftwareControllerConfiguratorStructureHelper.GetSafeKinematicsMlfb(model);
            UserSelectionConfiguratorOptionalString typeOption = SoftwareControllerConfiguratorStructureHelper.GetTypeOption(model);
            UserSelectionConfiguratorOptionalString safeKinematicsVersionOption = SoftwareControllerConfiguratorStructureHelper.GetSafeKinematicsVersionOption(model);

            bool controllerIsFailsafe = IsFailsafe(typeOption.Value);

            // The value is cleared first because the visibility and MLFB lines below read
            // safeKinematicsOption.Value. A non-failsafe type therefore ends with the version
            // hidden and an empty MLFB.
            if (!controllerIsFailsafe)
            {
                safeKinematicsOption.Value = false;
            }

            safeKinematicsOption.Visible = controllerIsFailsafe;
            // The version is shown only when the checkbox is both visible and checked.
            safeKinematicsVersionOption.Visible = controllerIsFailsafe && safeKinematicsOption.Value;
            // Example: with type SoftwareController.S71507.Failsafe, safe kinematics checked and a
            // version key ending in 6ES7823-0FE03-1AA0, the MLFB becomes 6ES7823-0FE03-1AA0. With
            // the checkbox unchecked it becomes an empty string.
            safeKinematicsMlfbOption.Value = safeKinematicsOption.Value ? GetSafeKinematicsVersion(safeKinematicsVersionOption) : string.Empty;
        }

        private static string GetSafeKinematicsVersion(UserSelectionConfiguratorOptionalString versionOption)
        {
            // Each known key returns its last dot-separated segment. Any other value, including
            // null, falls to the default and gives an empty string.
            switch (versionOption.Value)
            {
                case "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SafeKinematicsSoftware.6ES7823-0FE02-1AA0":
                    return "6ES7823-0FE02-1AA0";
                case "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SafeKinematicsSoftware.6ES7823-0FE03-1AA0":
                    return "6ES7823-0FE03-1AA0";
                case "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SafeKinematicsSoftware.6ES7823-0FE04-1AA0":
                    return "6ES7823-0FE04-1AA0";
                default:
                    return string.Empty;
            }
        }

        private static bool IsFailsafe(string value)
        {
            // Exact, case-sensitive match against three values; null or any other string gives
            // false.
            return value is 
                "SoftwareController.S71507.Failsafe" or 
                "SoftwareController.S71508.Failsafe" or 
                "SoftwareController.S71508T.Failsafe";
        }
    }
}
