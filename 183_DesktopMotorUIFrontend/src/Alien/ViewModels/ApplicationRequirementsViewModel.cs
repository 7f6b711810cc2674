/*
 * Builds the editable requirement fields for an alien motor: maximum speed, maximum velocity, and
 * base-load and overload work-load factors, each a numeric input bound to an attribute from the
 * data provider. All four are also kept in a private list so Initialize and Update reach every
 * item in one loop. The two factor fields take their label text ids from the provider, and Update
 * re-reads those ids before refreshing the items.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Frontend.ViewModels.InputItems;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Frontend.Alien.ViewModels
{
    public class ApplicationRequirementsViewModel : BindableBase
    {
        public IApplicationRequirementsProvider DataProvider { get; }
        /// <summary>
        /// Holds the same four instances as the public properties; the assignment inside each Add
        /// sets the property and lists the item in one step.
        /// </summary>
        private List<IInputItemViewModel> InputItems { get; } = new List<IInputItemViewModel>();

        public ApplicationRequirementsViewModel(IApplicationRequirementsProvider dataProvider)
        {
            DataProvider = dataProvider;
            IUnitGlobalization unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
            // Unit group and user unit come from the attribute's current value; if the attribute
            // or its value is null, both fall back to revolutions per minute.
            InputItems.Add(RequiredMaximumSpeed = new NumericInputAttributeViewModel<AlienMotorAttributeId>(
                    "ID_RequiredMaximumSpeed",
                    unitGlobalization.GetUnitText(UnitId.revolutions_per_minute), dataProvider.RequiredMaximumSpeed,
                    dataProvider.RequiredMaximumSpeed?.Value?.UnitGroupId ?? UnitGroupId.revolutions_per_minute,
                    dataProvider.RequiredMaximumSpeed?.Value?.UserUnitId ?? UnitId.revolutions_per_minute
                )
            );
            // Same fallback, here to the speed unit group and meters per second.
            InputItems.Add(RequiredMaximumVelocity = new NumericInputAttributeViewModel<AlienMotorAttributeId>(
                    "ID_RequiredMaximumVelocity",
                    unitGlobalization.GetUnitText(UnitId.meters_per_second), dataProvider.RequiredMaximumVelocity,
                    dataProvider.RequiredMaximumVelocity?.Value?.UnitGroupId ?? UnitGroupId.speed,
                    dataProvider.RequiredMaximumVelocity?.Value?.UserUnitId ?? UnitId.meters_per_second
                )
            );
            // Factor fields are built without a unit group or user unit, and their label id is
            // asked of the provider instead of being a fixed string.
            InputItems.Add(RequiredBaseLoadWorkLoadFactor = new NumericInputAttributeViewModel<AlienMotorAttributeId>(
                    DataProvider.GetRequiredBaseLoadWorkLoadFactorTextId(),
                    unitGlobalization.GetUnitText(UnitId.Unitless), dataProvider.RequiredBaseLoadWorkLoadFactor
                )
            );
            InputItems.Add(RequiredOverloadWorkLoadFactor = new NumericInputAttributeViewModel<AlienMotorAttributeId>(
                    DataProvider.GetRequiredOverloadWorkLoadFactorTextId(),
                    unitGlobalization.GetUnitText(UnitId.Unitless), dataProvider.RequiredOverloadWorkLoadFactor
                )
            );
        }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> RequiredMaximumSpeed { get; }
        public NumericInputAttributeViewModel<AlienMotorAttributeId> RequiredMaximumVelocity { get; }
        public NumericInputAttributeViewModel<AlienMotorAttributeId> RequiredBaseLoadWorkLoadFactor { get; }
        public NumericInputAttributeViewModel<AlienMotorAttributeId> RequiredOverloadWorkLoadFactor { get; }

        public void Update()
        {
            // Only the two factor labels are re-read here, since the speed and velocity labels are
            // fixed text ids.
            RequiredBaseLoadWorkLoadFactor.UpdateNameTextId(DataProvider
                .GetRequiredBaseLoadWorkLoadFactorTextId());
            RequiredOverloadWorkLoadFactor.UpdateNameTextId(DataProvider
                .GetRequiredOverloadWorkLoadFactorTextId());
            foreach (var inputItem in InputItems)
            {
                inputItem.Update();
            }
        }

        public void Initialize()
        {
            foreach (var inputItem in InputItems)
            {
                inputItem.Initialize();
            }
        }
    }
}
