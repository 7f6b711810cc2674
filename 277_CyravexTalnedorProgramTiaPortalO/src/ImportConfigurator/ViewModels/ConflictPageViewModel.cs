/*
 * Shows the import configurator's conflict page, whose one attributed option,
 * ConflictRepairOption, is displayed as a radio-button list. The page shows its description and
 * stays enabled when hidden, because DisableIfInvisible returns false.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    public sealed class ConflictPageViewModel : PageViewModel
    {
        #region Constructors

        public ConflictPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "TiaPortal.ImportConfigurator", "/Program.TiaPortalOpenness;component/Views/Icons/")
        {
            ShowDescription = true;
        }

        #endregion Constructors

        #region Properties

        [UserSelectionTextOption("ConflictRepairOption", OptionStringDisplayTypes.RadioButtonList)]
        public TextOptionViewModel ConflictRepairOption { get; set; }

        public override bool DisableIfInvisible
        {
            get { return false; }
        }

        #endregion Properties
    }
}
