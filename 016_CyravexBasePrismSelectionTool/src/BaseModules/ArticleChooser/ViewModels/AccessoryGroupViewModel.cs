/*
 * Wraps one accessory group of an AccessoryTypeItem for the view. The constructor turns each
 * option the item returns for that group into an AccessoryOptionViewModel, and name and
 * description are looked up through the accessory type service on every read. Refresh passes down
 * to every option view model, and UpdateAccessoriesStructure triggers it only when the changed
 * value belongs to this group. Dispose disposes the options and drops the references to the item
 * and the group.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyravex.Base.Locale;
using Cyravex.Windows.Prism;
using Cyravex.Business.Model;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;

    /// <summary>
    ///     Datenstruktur für eine Untergruppe von Zubehörartikeln.
    /// </summary>
    public class AccessoryGroupViewModel : ViewModelBase
    {
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IConfigurationWizardService _configurationWizardService;
        private readonly ILocaleAppComponent _localeAppComponent;

        /// <summary>
        /// Created lazily; Dispose sets it to null, so the next read returns a new empty
        /// collection.
        /// </summary>
        private ObservableCollection<AccessoryOptionViewModel> _accessoriesOptions;

        /// <summary>
        /// All fields are assigned before DefineAccessoryOptions runs, since it reads the group,
        /// the item and the three services.
        /// </summary>
        public AccessoryGroupViewModel(AccessoryTypeItem accessoryTypeItem, IBusinessObject accessoriesGroup,
            IAccessoryTypeService accessoryTypeService,
            IConfigurationWizardService configurationWizardService, ILocaleAppComponent localeAppComponent)
        {
            AccessoryTypeItem = accessoryTypeItem;
            AccessoryGroup = accessoriesGroup;
            _accessoryTypeService = accessoryTypeService;
            _configurationWizardService = configurationWizardService;
            _localeAppComponent = localeAppComponent;
            var accessoryOptions = DefineAccessoryOptions();
            AccessoriesOptions.AddRange(accessoryOptions);
        }

        public ObservableCollection<AccessoryOptionViewModel> AccessoriesOptions
        {
            get { return _accessoriesOptions ?? (_accessoriesOptions = new ObservableCollection<AccessoryOptionViewModel>()); }
        }

        /// <summary>
        /// The parent matches this value against the item's selected group to find the selected
        /// view model; it is null after Dispose.
        /// </summary>
        public IBusinessObject AccessoryGroup { get; private set; }

        /// <summary>
        /// Looked up through the service on every read; null once Dispose has cleared the group.
        /// </summary>
        public string AccessoryGroupDescription
        {
            get
            {
                return AccessoryGroup == null
                    ? null
                    : _accessoryTypeService.GetLocaleText(AccessoryGroup, TextTypes.Description);
            }
        }

        public string AccessoryGroupName
        {
            get
            {
                return AccessoryGroup == null
                    ? null
                    : _accessoryTypeService.GetLocaleText(AccessoryGroup, TextTypes.Name);
            }
        }

        private AccessoryTypeItem AccessoryTypeItem { get; set; }

        /// <summary>
        ///     Definiert die viewmodelbasierenden Informationen der Zubehörüntergruppen.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<AccessoryOptionViewModel> DefineAccessoryOptions()
        {
            // Returns an empty list rather than null when the group or the item is missing, so the
            // constructor can always add the result.
            var accessoryOptionsList = new List<AccessoryOptionViewModel>();

            if (AccessoryGroup == null)
            {
                return accessoryOptionsList;
            }

            if (AccessoryTypeItem == null)
            {
                return accessoryOptionsList;
            }

            // One option view model per option the item reports for this group, in that order.
            var accessoryOptions = AccessoryTypeItem.GetOptions(AccessoryGroup);

            accessoryOptionsList.AddRange(
                accessoryOptions.Select(
                    accessoryOption =>
                        new AccessoryOptionViewModel(AccessoryTypeItem, accessoryOption, _accessoryTypeService,
                            _configurationWizardService, _localeAppComponent)));

            return accessoryOptionsList;
        }

        /// <summary>
        /// Options are disposed before the collection is dropped; afterwards Refresh finds no
        /// options to refresh.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            AccessoryTypeItem = null;
            AccessoryGroup = null;

            foreach (var option in AccessoriesOptions)
            {
                option.Dispose();
            }

            _accessoriesOptions = null;
        }

        public override void Refresh()
        {
            base.Refresh();

            // Each option view model is refreshed after the base refresh.
            foreach (var accessoriesOption in AccessoriesOptions)
            {
                accessoriesOption.Refresh();
            }
        }

        /// <summary>
        ///     Ermittelt, ob das Bausteinzustandsdiagramm des soeben selektierten Zubehörartikel eine Revalidierung der
        ///     vorhandenen Zubehörauswahlartikel erfordert.
        /// </summary>
        /// <param name="accessoryValue"></param>
        public void UpdateAccessoriesStructure(IBusinessObject accessoryValue)
        {
            if (accessoryValue == null)
            {
                return;
            }

            // Example: a value owned by a different group matches no option here, so the method
            // returns without refreshing.
            var accessoryOption = AccessoriesOptions.FirstOrDefault(item => item.AccessoryOption == accessoryValue);

            if (accessoryOption == null)
            {
                return;
            }

            Refresh();
        }
    }
