/*
 * Builds and filters the list of gearbox rows shown in a comparison dialog. The controller is
 * created from the visible gearbox ids and the compare service. Initialize asks it to load, maps
 * each IPortSelGearboxSeries in its GearboxData to a GearboxCompareItemViewModel, and shows them
 * sorted by ProductOrder. The three filter commands each keep only the rows whose Type, Aligment
 * or Installation equals the command parameter. Each one replaces Gearboxes with a new collection,
 * so bindings see a property change rather than item changes. Before Initialize the list is empty,
 * so filtering then yields nothing.
 */
namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    using Desktop.Axis.UI.Backend.PortfolioControllers;
    using Desktop.Axis.UI.Backend.PortfolioModels;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Mvvm;
    using Shared.Axis.ApplicationServices.SS_GetGearboxDataForCompare;
    using Shared.Axis.DomainModel.PortfolioSelection;
    using System.Collections.Generic;
    using System.Linq;
    using Desktop.Common.UI.Frontend;
    using System.Collections.ObjectModel;

    public class CompareGearboxesDialogViewModel : BindableBase, IViewModel
    {
        private readonly CompareGearboxesDialogController _controller;
        private ObservableCollection<GearboxCompareItemViewModel> _gearboxes;
        
        public CompareGearboxesDialogViewModel(IReadOnlyList<int> visibleGearBoxIds, ISS_GetGearboxDataForCompare gearCompareService)
        {
            // The controller does the loading; this view model only reads its GearboxData after
            // calling Initialize on it.
            _controller = new CompareGearboxesDialogController(visibleGearBoxIds, gearCompareService);
            // Starts empty so the view has a collection to bind to before Initialize fills it.
            Gearboxes = new ObservableCollection<GearboxCompareItemViewModel>();
            _gearboxes = new ObservableCollection<GearboxCompareItemViewModel>();
            FilterByTypeCommand = new DelegateCommand<string>(OnFilterByType);
            FilterByAlignmentCommand = new DelegateCommand<string>(OnFilterByAlignment);
            FilterByInstalationCommand = new DelegateCommand<string>(OnFilterByInstalation);
        }

        public DelegateCommand<string> FilterByTypeCommand { get; }
        public DelegateCommand<string> FilterByInstalationCommand { get; }
        public DelegateCommand<string> FilterByAlignmentCommand { get; }

        /// <summary>
        /// The list is replaced as a whole rather than edited in place; the private setter raises
        /// PropertyChanged through SetProperty, which is how the view learns of each new list.
        /// </summary>
        public ObservableCollection<GearboxCompareItemViewModel> Gearboxes
        {
            get => _gearboxes;
            private set => SetProperty(ref _gearboxes, value);
        }

        public void Deinitialize()
        {
            _controller.Deinitialize();
        }

        public void Initialize()
        {
            _controller.Initialize();
            // Nothing is mapped or sorted until the ObservableCollection constructor enumerates
            // the query. OrderBy is stable, so rows with equal ProductOrder keep their GearboxData
            // order.
            var filtered = ConvertToModel(_controller.GearboxData).OrderBy(x => x.ProductOrder);
            Gearboxes = new ObservableCollection<GearboxCompareItemViewModel>(filtered); 
        }

        /// <summary>
        /// Iterator method, so no row is converted until the result is enumerated. Category becomes
        /// Type, SeriesDescription becomes Series, and the planetary ratings fill torque, backlash,
        /// bearing load, price, stiffness and product order.
        /// </summary>
        private static IEnumerable<GearboxCompareItemViewModel> ConvertToModel(
            IList<IPortSelGearboxSeries> gearboxes)
        {
            foreach (var row in gearboxes)
            {
                yield return new GearboxCompareItemViewModel
                {
                    ImageId = row.Image,
                    Aligment = row.Aligment,
                    OutputTorque = row.PlanetaryRatingOutputTorque,
                    Series = row.SeriesDescription,
                    Type = row.Category,
                    Installation = row.Installation,
                    Backlash = row.PlanetaryRatingBacklash,
                    Bearing = row.PlanetaryRatingBearingLoad,
                    Price = row.PlanetaryRatingPrice,
                    Torsional =  row.PlanetaryRatingTorsionalStiffness,
                    ProductOrder= row.PlanetaryProductOrder
                };
            }
        }
        /// <summary>
        /// Selects which field DoFiltering compares; None returns the current list unchanged.
        /// </summary>
        private enum Filter
        {
            None,
            Type,
            Alignment,
            Installation,
        }
        /// <summary>
        /// Filters the rows currently in Gearboxes, not the full loaded set, so filters narrow each
        /// other. Filtering Type to A and then Alignment to B leaves only rows with both values,
        /// and only Initialize brings the other rows back. Matching uses exact string equality, so
        /// case and spacing must agree, and a null parameter matches only rows whose field is null.
        /// </summary>
        private IEnumerable<GearboxCompareItemViewModel> DoFiltering(Filter filtertype, string filterparameter)
        {
            switch (filtertype)
            {
                case Filter.Type:
                    return Gearboxes.Where(x => x.Type == filterparameter);
                    
                case Filter.Alignment:
                    return Gearboxes.Where(x => x.Aligment == filterparameter);
                    
                case Filter.Installation:
                    return Gearboxes.Where(x => x.Installation == filterparameter);
                    
                default:
                    return Gearboxes;
                   
            }
        }
        private void OnFilterByInstalation(string parameter)
        {
            var filtered = DoFiltering(Filter.Installation, parameter);
            // The lazy query is copied into the new collection before the setter swaps it in, so
            // it reads the old list completely.
            Gearboxes = new ObservableCollection<GearboxCompareItemViewModel>(filtered);
        }

        private void OnFilterByAlignment(string parameter)
        {
            var filtered = DoFiltering(Filter.Alignment, parameter);
            Gearboxes= new ObservableCollection<GearboxCompareItemViewModel>(filtered);
        }

        private void OnFilterByType(string parameter)
        {
            var filtered = DoFiltering(Filter.Type, parameter);
            Gearboxes = new ObservableCollection<GearboxCompareItemViewModel>(filtered);
        }

    }
}
