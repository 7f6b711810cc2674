/*
 * Converts catalog items into information value objects, then works on those objects to define
 * meta information and refresh an accessories selection. Because the last two methods return
 * nothing, their effect can only appear through changes to their arguments or other state.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.Base.ValueObjects.ModuleAccessories;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    public interface IInformationObjectWorker
    {
        IEnumerable<InformationValueObject> ConvertToInformationObjects(
            IEnumerable<CatalogItem> catalogItems
        );

        void DefineMetaInformations(
            IEnumerable<InformationValueObject> informationObjects
        );

        void RefreshAccessories(
            AccessoriesSelectionItem accessoriesSelection,
            IEnumerable<InformationValueObject> informationValueObjects
        );
    }
}
