/*
 * Base for filter view models. It holds the filter's text ids, a header flag and the controller
 * update handler shared by all filters, and leaves clearing, reading and writing filter items to
 * subclasses through three abstract methods. Changes are reported through FilterChangedEvent from
 * two places: the delete command, which hands DeactivateAllFilterItems to the handler, and
 * ChangedItemCommandHandler, which runs when a single item changes. Listeners receive the filter's
 * key from FilterId, which is found by reverse lookup in FilterTextIDs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Frontend.ViewModels.Filter
{
    public abstract class FilterBaseViewModel : BindableBase
    {
        /// <summary>
        /// Shared handler set by the constructor. The delete command routes its work through it
        /// instead of calling DeactivateAllFilterItems directly.
        /// </summary>
        protected readonly IControllerUpdateContextHandler Cuc4AllFilters;
        private string _nameId;
        private string _infoTextId;
        private bool _headerVisible;

        /// <summary>
        /// Maps filter keys to text ids, and FilterId searches it by value. Every entry maps to
        /// itself except the article number, so a NameId of ID_FilterArticleNumber resolves to the
        /// key ID_MotorArticleNumber.
        /// </summary>
        public static Dictionary<string, string> FilterTextIDs { get; } = new Dictionary<string, string>
        {
            {"ID_suitable", "ID_suitable"},
            {"ID_notSuitable", "ID_notSuitable"},
            {"ID_MotorModule_Single", "ID_MotorModule_Single"},
            {"ID_MotorModule_Double", "ID_MotorModule_Double"},
            {"ID_LoadType_C", "ID_LoadType_C"},
            {"ID_LoadType_D", "ID_LoadType_D"},
            {"ID_LoadType_Normal", "ID_LoadType_Normal"},
            {"ID_Suitability", "ID_Suitability"},
            {"ID_ShaftHeight", "ID_ShaftHeight"},
            {"ID_Width", "ID_Width"},
            {"ID_Power", "ID_Power"},
            {"ID_RatedCurrent", "ID_RatedCurrent"},
            {"ID_ProductSeries", "ID_ProductSeries"},
            {"ID_GearboxSeries", "ID_GearboxSeries"},
            {"ID_ThermalUtilization", "ID_ThermalUtilization"},
            {"ID_GearboxSize", "ID_GearboxSize"},
            {"ID_GearboxTransmissionRatio", "ID_GearboxTransmissionRatio"},
            {"ID_RatedOutputTorque", "ID_RatedOutputTorque"},
            {"ID_MotorDesiredSpeed", "ID_MotorDesiredSpeed"},
            {"ID_Printing_Overview_Technology", "ID_Printing_Overview_Technology"},
            {"ID_InertiaRatio", "ID_InertiaRatio"},
            {"ID_RatedPower", "ID_RatedPower"},
            {"ID_InternalMotorType", "ID_InternalMotorType"},
            {"ID_LoadType", "ID_LoadType"},
            {"ID_Configuration", "ID_Configuration"},
            {"ID_MotorArticleNumber", "ID_FilterArticleNumber"}
        };

        public abstract void DeactivateAllFilterItems();
        public abstract void UpdateFilterFromFilterViewModel(FilterBase filterBase);
        public abstract void UpdateFilterViewModelFromFilter(FilterBase filterBase);
        public delegate void DeleteCommandHandler(string filterId);
        public delegate void ItemChangedCommandHandler(string itemId);

        public delegate void ChangedCommandHandler(string filterId, string itemId);

        /// <summary>
        /// Raised with the filter key and an item id. On delete, the item id is the name of the
        /// delete handler method.
        /// </summary>
        public event ChangedCommandHandler FilterChangedEvent;

        public string FilterId
        {
            get
            {
                // ID_MotorFrameSize has no entry of its own and is reported as ID_ShaftHeight. A
                // NameId that appears nowhere among the values yields the default pair, so
                // FilterId is null.
                var nameId2Use = NameId;
                if (NameId == "ID_MotorFrameSize")
                {
                    nameId2Use = "ID_ShaftHeight";
                }
                return FilterTextIDs.FirstOrDefault(x =>
                    x.Value == nameId2Use).Key;
            }
        }

        public string NameId
        {
            get => _nameId;
            set => SetProperty(ref _nameId, value);
        }

        public string InfoTextId
        {
            get => _infoTextId;
            set => SetProperty(ref _infoTextId, value);
        }

        public bool InfoVisible => !string.IsNullOrEmpty(_infoTextId);

        public bool HeaderVisible
        {
            get => _headerVisible;
            set => SetProperty(ref _headerVisible, value);
        }

        protected FilterBaseViewModel(string nameId, string infoTextId, IControllerUpdateContextHandler controllerUpdateContextHandler)
        {
            _nameId = nameId;
            _infoTextId = infoTextId;
            Cuc4AllFilters = controllerUpdateContextHandler;

            // The can-execute check returns true, so the delete command is never disabled.
            DeleteFilterCommand = new DelegateCommand<object>(OnDeleteFilterCommandExecute, OnDeleteFilterCommandCanExecute);
            HeaderVisible = true;
        }

        public ICommand DeleteFilterCommand { get; set; }

        private static bool OnDeleteFilterCommandCanExecute(object obj)
        {
            return true;
        }

        private void OnDeleteFilterCommandExecute(object obj)
        {
            // DeactivateAllFilterItems is passed as the work. The second delegate raises
            // FilterChangedEvent with FilterId, and the method name is used both as the item id
            // and as the handler's last argument.
            Cuc4AllFilters.HandleViewModelCommand(DeactivateAllFilterItems,
                () => FilterChangedEvent?.Invoke(FilterId, nameof(OnDeleteFilterCommandExecute)), nameof(OnDeleteFilterCommandExecute));
        }

        /// <summary>
        /// Its signature matches ItemChangedCommandHandler, so it can be passed where that delegate
        /// is expected. It forwards the item id together with this filter's key.
        /// </summary>
        public void ChangedItemCommandHandler(string itemId)
        {
            FilterChangedEvent?.Invoke(FilterId, itemId);
        }
    }
}
