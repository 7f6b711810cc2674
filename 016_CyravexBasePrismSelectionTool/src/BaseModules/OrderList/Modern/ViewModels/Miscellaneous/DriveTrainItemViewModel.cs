/*
 * Builds a read-only display snapshot of one drive train, looked up by id in the order list model.
 * It shows the motor and gearbox article text, EC rows and filtered order numbers, plus a T1A
 * number. All values are computed once in the constructor. The two Has flags report whether each
 * EC rows text is non-empty.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous
{
    public class DriveTrainItemViewModel : ViewModelBase
    {
        #region Constructors

        public DriveTrainItemViewModel(OrderListModernModel model, string id)
        {
            // The result's members are read below without a null check, so this assumes the lookup
            // finds a drive train for the id.
            var driveTrain = model.FindDriveTrain(id);

            // Article texts are resolved in the model's current culture at construction. Because
            // the properties are get-only, they keep that culture's text for the object's
            // lifetime.
            MotorArticleText = model.ProductService.GetArticleText(driveTrain.MotorArticle.Mlfb, model.LocaleText.CurrentCulture);
            MotorArticleEcRows = driveTrain.MotorEcRowsText;
            MotorArticleMlfb = driveTrain.FilteredMotorMlfb;

            GearboxArticleText = model.ProductService.GetArticleText(driveTrain.GearboxArticle.Mlfb, model.LocaleText.CurrentCulture);
            GearboxArticleEcRows = driveTrain.GearboxEcRowsText;
            GearboxArticleMlfb = driveTrain.FilteredGearboxMlfb;

            DriveTrainT1A = driveTrain.GetT1ANumber(model.DriveTrainService, model.LocaleText);
        }

        #endregion

        #region Properties

        public string DriveTrainT1A { get; }

        public string GearboxArticleEcRows { get; }

        public string GearboxArticleMlfb { get; }

        public string GearboxArticleText { get; }

        public bool HasGearboxEcRows => !string.IsNullOrEmpty(GearboxArticleEcRows);

        public bool HasMotorEcRows => !string.IsNullOrEmpty(MotorArticleEcRows);

        public string MotorArticleEcRows { get; }

        public string MotorArticleMlfb { get; }

        public string MotorArticleText { get; }

        #endregion
    }
}
