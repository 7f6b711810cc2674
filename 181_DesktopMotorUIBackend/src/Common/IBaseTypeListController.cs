/*
 * Declares the contract for a controller over a list of base types of type T. It holds navigation
 * information and raises events when navigation, configuration start state or result,
 * suitable-motor input, active filter count or progress change. It also exposes matching handler
 * methods for those notifications, reads and writes the list's sorting criteria, and records a
 * chosen base type, either from order numbers and configurations or from a T value.
 */
using System;

using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Common;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.Common
{
    public interface IBaseTypeListController<T> : IController
    {
        NavigationInformation NavigationInformation { get; set; }

    
        event EventHandler NavigationInformationChanged;
        
        event EventHandler StartConfigurationStateChanged;
        event EventHandler StartConfigurationResultChanged;
        event EventHandler FindSuitableMotorsInputChanged;
      
        event EventHandler ActiveFilterCount;
        event EventHandler ProgressChanged;

        void UpdateNavigationInformation();

        /// <summary>
        /// Takes no arguments, unlike the On... handlers below, whose (object, EventArgs) signature
        /// matches EventHandler so they can be subscribed to events directly.
        /// </summary>
        void OnLoadCreatedOrRemoved();
        void OnProgressChanged(object sender, EventArgs e);
        void OnActiveFilterCountChanged(object sender, EventArgs e);
        void OnSuitableMotorsResultChanged(object sender, EventArgs e);
        void OnSuitableMotorsInputChanged(object sender, EventArgs e);
        void OnSuitableMotorsStateChanged(object sender, EventArgs e);
        void OnStartConfigurationResultChanged(object sender, EventArgs e);
        void OnStartConfigurationStateChanged(object sender, EventArgs e);

        SortingCriteria GetBaseTypeListSortingCriteria();
        void SetBaseTypeListSortingCriteria(SortingCriteria sortingCriteria);

        /// <summary>
        /// Takes two configurations, one for the motor and one for the gearbox adapter, and
        /// separate manufacturer info for motor and gearbox; loadFactors may be left out and then
        /// defaults to null.
        /// </summary>
        void SetBaseTypeAndOptions(MotorProductDataId dataId, string motorOrderNumber, string motorSeries,
            IConfiguration configuration, IConfiguration gearBoxAdapterConfiguration, ManufacturerInfo motorManufacturerInfo, ManufacturerInfo gearboxManufacturerInfo,
            LoadFactorsForSimpleSelection loadFactors = null);
        void SetBaseTypeSolution(string gearedMotorOrderNumber, string motorBaseTypeOrderNumber, string gearboxOrderNumber,
            string motorSeries, MotorProductDataId motorProductDataId, ManufacturerInfo motorManufacturerInfo, ManufacturerInfo gearboxManufacturerInfo);
        /// <summary>
        /// Same as the overload above but without gearbox manufacturer info; the next overload
        /// takes a whole T instead of separate values.
        /// </summary>
        void SetBaseTypeSolution(string gearedMotorOrderNumber, string motorBaseTypeOrderNumber, string gearboxOrderNumber,
            string motorSeries, MotorProductDataId motorProductDataId, ManufacturerInfo motorManufacturerInfo);
        void SetBaseTypeSolution(T baseTypeData);
    }
}
