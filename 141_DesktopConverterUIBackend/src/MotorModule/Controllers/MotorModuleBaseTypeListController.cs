/*
 * Specializes the converter base-type list for motor modules by listening to the motor module
 * suitable-solutions strategy. When the strategy reports a new result, it is copied into
 * FindSuitableSolutionsResult and the base class's servo-solution change is signalled. Filter
 * count changes are passed on as ActiveFilterCount. The casts rely on the strategy given to the
 * constructor being of that motor module type, which the constructor's parameter type ensures.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.DomainModel.Common;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    public class MotorModuleBaseTypeListController : ConverterBaseTypeListController
    {
        public event EventHandler? ActiveFilterCount;

        public MotorModuleBaseTypeListController(IChangeObserver changeObserver, IReadOnlyAxis axis,
            MotorModuleSuitableSolutionsControllerStrategy controllerStrategy) : base(changeObserver, axis,
            controllerStrategy)
        {
            // Starts with an empty base-type list, so readers have a result object before the
            // strategy reports its first one.
            FindSuitableSolutionsResult = new FindSuitableMotorModulesResult(new List<BaseBaseTypeData>(), true, true);
        }

        public override void Initialize()
        {
            ((MotorModuleSuitableSolutionsControllerStrategy)ControllerStrategy!).ResultChanged +=
                OnSuitableSolutionsResultChanged;
            ((MotorModuleSuitableSolutionsControllerStrategy)ControllerStrategy!).ActiveFilterCountChanged +=
                OnActiveFilterCountChanged;
            // Both handlers are attached before base initialization runs, so a result change
            // raised while the base initializes reaches OnSuitableSolutionsResultChanged.
            base.Initialize();
        }

        public override void Deinitialize()
        {
            ((MotorModuleSuitableSolutionsControllerStrategy)ControllerStrategy!).ResultChanged -=
                OnSuitableSolutionsResultChanged;
            ((MotorModuleSuitableSolutionsControllerStrategy)ControllerStrategy!).ActiveFilterCountChanged -=
                OnActiveFilterCountChanged;
            // Handlers are detached before base teardown, mirroring Initialize in reverse.
            base.Deinitialize();
        }

        protected override void OnSuitableSolutionsResultChanged(object? sender, EventArgs e)
        {
            // Without a strategy, the previous result is kept and no change is signalled.
            if (ControllerStrategy == null)
            {
                return;
            }

            FindSuitableSolutionsResult = ((MotorModuleSuitableSolutionsControllerStrategy)ControllerStrategy).Result;
            CallServoSolutionChanged();
        }

        private void OnActiveFilterCountChanged(object? sender, EventArgs e)
        {
            // Carries no count; the event only tells listeners that the active filter count
            // changed.
            ActiveFilterCount?.Invoke(this, EventArgs.Empty);
        }
    }
}
