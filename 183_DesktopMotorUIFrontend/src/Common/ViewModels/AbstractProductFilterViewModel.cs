/*
 * A base for product filter view models that keeps the axis and builds a shaft height range filter
 * whose label depends on the axis's motor portfolio setting.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Motor.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels
{
    public abstract class AbstractProductFilterViewModel : BindableBase
    {
        /// <summary>
        /// Gets the axis.
        /// </summary>
        /// <value>The axis.</value>
        public IAxis Axis { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractProductFilterViewModel"/> class.
        /// </summary>
        /// <param name="axis">The axis.</param>
        protected AbstractProductFilterViewModel(IAxis axis)
        {
            this.Axis = axis;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null filter before the axis is touched. The limits
        /// and unit group are copied from the filter, the description is left empty and values are
        /// restricted to integers.
        /// </summary>
        protected FilterRangeViewModel CreateShaftHeightFilter(ControllerUpdateContextHandler cuc4AllFilters, FilterRange filter)
        {
            ArgumentNullException.ThrowIfNull(filter);

            return new FilterRangeViewModel(SpecialUiTexts.GetTextIdForMotorSize(Axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSolution), string.Empty,
                cuc4AllFilters, filter.MinLimit, filter.MaxLimit, filter.UnitGroup, NumberType.Integer);
        }
    }
}
