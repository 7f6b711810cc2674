/*
 * Carries the services, the filters and the inputs for the article chooser as settable properties.
 * Validate reports whether the required ones are present: the four service references, plus
 * SolutionGraph whenever Slots has entries. The MLFB search service, the filter, the device type
 * id, the graph path values and the input options are not checked. AccessoriesGroupsVisible and
 * LoadAsync default to true, while IgnoreAccessories defaults to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects
{

    public class ArticleChooserMetaInfos
    {
        public IAccessoryTypeService AccessoryTypeService { get; set; }

        public IConfigurationWizardService ConfigurationWizardService { get; set; }

        public string DeviceTypeId { get; set; }

        public Predicate<CatalogItem> Filter { get; set; }

        public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GraphPathValues { get; set; }

        public bool IgnoreAccessories { get; set; }
        public IEnumerable<KeyValuePair<string, object>> InputOptions { get; set; }

        public ILocaleAppComponent LocaleAppComponent { get; set; }

        public IMlfbSearchService MlfbSearchService { get; set; }

        public IProductService ProductService { get; set; }

        public IEnumerable<Slot> Slots { get; set; }

        public ISolutionGraph SolutionGraph { get; set; }
        public bool AccessoriesGroupsVisible { get; set; } = true;
        public bool LoadAsync { get; set; } = true;

        public bool Validate()
        {
            if (AccessoryTypeService == null) { return false; }
            if (ConfigurationWizardService == null) { return false; }
            if (LocaleAppComponent == null) { return false; }
            if (ProductService == null) { return false; }
            // Null or empty Slots pass without a solution graph. Any() enumerates Slots, so a lazy
            // sequence is evaluated here.
            if (Slots != null && Slots.Any() && SolutionGraph == null) { return false; }
            return true;
        }
    }
}
