/*
 * Looks up the options of the software controller configurator by name on its MainPage
 * composition. It returns typed wrappers for bool, string and int options through
 * UserSelectionStructureHelper. Triggered actions and article actions use these accessors rather
 * than naming options themselves, so each option name is kept in one place here. Some string
 * options hold computed results rather than user input: SafeKinematicsChanged writes
 * SafeKinematicsMlfb, and SoftwareControllerArticles reads it together with OpcUaMlfb and
 * ProDiagMlfb.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Helper class for access structure elements of a <see cref="SoftwareControllerConfigurator" />.
    /// </summary>
    internal static class SoftwareControllerConfiguratorStructureHelper
    {
        public static UserSelectionConfiguratorOptionalBool GetAssociateWithIpc(IGraph model)
        {
            // Its value is passed to GetMlfb when SoftwareControllerConfiguratorTriggeredAction
            // computes compatible IPCs.
            return UserSelectionStructureHelper.GetBoolOnPage(model, "MainPage", "AssociateWithIpc");
        }

        public static UserSelectionConfiguratorOptionalBool GetOpcUaOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "MainPage", "OpcUa");
        }

        public static UserSelectionConfiguratorOptionalString GetCompatibleIpcOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "CompatibleIpc");
        }

        public static UserSelectionConfiguratorOptionalString GetExistingIpcOption(IGraph model)
        {
            // SoftwareControllerArticles uses only whether this option has a value, not its text,
            // when it computes the controller article.
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "ExistingIpc");
        }       

        public static UserSelectionConfiguratorOptionalString GetIsIpcConfigurationValidOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "IsIpcConfigurationValid");
        }

        public static UserSelectionConfiguratorOptionalBool GetNewIpcOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "MainPage", "NewIpc");
        }

        public static UserSelectionConfiguratorOptionalString GetTypeOption(IGraph model)
        {
            // Several actions read Type. SafeKinematicsChanged checks it against the failsafe
            // controller values, and both the article lookup and the compatible IPC lookup need it
            // set together with DeliveryType.
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "Type");
        }

        public static UserSelectionConfiguratorOptionalString GetDeliveryTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "DeliveryType");
        }

        public static UserSelectionConfiguratorOptionalString GetDisclaimerOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "InformationDisclaimer");
        }

        public static UserSelectionConfiguratorOptionalString GetOpcUaMlfb(IGraph model)
        {
            // Yielded as an article with quantity 1 when it is not null or empty.
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "OpcUaMlfb");
        }

        public static UserSelectionConfiguratorOptionalBool GetProDiagOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "MainPage", "ProDiag");
        }

        public static UserSelectionConfiguratorOptionalString GetProDiagMlfb(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "ProDiagMlfb");
        }

        public static UserSelectionConfiguratorOptionalBool GetSafeKinematicsOption(IGraph model)
        {
            // SafeKinematicsChanged forces this to false and hides it whenever the type is not
            // failsafe.
            return UserSelectionStructureHelper.GetBoolOnPage(model, "MainPage", "SafeKinematics");
        }

        public static UserSelectionConfiguratorOptionalString GetSafeKinematicsVersionOption(IGraph model)
        {
            // Its value is a full key that SafeKinematicsChanged maps to the article number stored
            // in SafeKinematicsMlfb.
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "SafeKinematicsVersion");
        }

        public static UserSelectionConfiguratorOptionalString GetSafeKinematicsMlfb(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "SafeKinematicsMlfb");
        }

        public static UserSelectionConfiguratorOptionalInt GetNumberTags(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "MainPage", "NumberTags");
        }

        public static UserSelectionConfiguratorOptionalInt GetProDiagCount(IGraph model)
        {
            // Supplies the quantity for the ProDiag article; the other add-ons are always ordered
            // once.
            return UserSelectionStructureHelper.GetIntOnPage(model, "MainPage", "ProDiagCount");
        }
    }
}
