/*
 * Clears the ExistingIpc and CompatibleIpc options when the AssociateWithIpc option changes to
 * anything but a true value. If the option has no value or is set to false, both IPC selections
 * are emptied.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
    internal class AssociateWithIpcChanged : ProductsConfiguratorTriggeredAction
    {
        public AssociateWithIpcChanged(ProductsConfiguratorMetaInfos metaInfos)
            : base(metaInfos)
        {
        }

        #region methods

        #endregion

        public override IEnumerable<string> Triggers
        {
            // Reacts only to changes of the "AssociateWithIpc" option.
            get { yield return "AssociateWithIpc"; }
    
        }

        #region overrides / defaults

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Only the first changed option is read. If it is missing or is not an optional bool,
            // the cast yields null.
            var associateWithIpc =
                changedOptions.FirstOrDefault() as UserSelectionConfiguratorOptionalBool;
            // Both options are looked up before the check, even on the paths that return early.
            var existingIpcOption = SoftwareControllerConfiguratorStructureHelper.GetExistingIpcOption(model);
            var compatibleIpcOption = SoftwareControllerConfiguratorStructureHelper.GetCompatibleIpcOption(model);
            
            // && binds tighter than ||, so this returns on null or on a true value. An unset
            // option (HasValue false) or a false value goes on to the clearing steps.
            if (associateWithIpc == null || associateWithIpc.HasValue && associateWithIpc.Value)
            {
                return;
            }

            existingIpcOption.ClearValue();
            compatibleIpcOption.ClearValue();
        }

        #endregion
    }
}
