/*
 * Exposes motor facts from the axis's portfolio settings for the dimensioning header.
 * MotorSizeTextId and IsServo are computed from the axis on every read, with no caching and no
 * change notification. Flags comes from the base-type list controller's static helper, but only in
 * Initialize, so it keeps its default until Initialize has run.
 */
namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

using System;

using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.Common;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;

public class DimensioningHeaderViewModel : Microsoft.Practices.Prism.Mvvm.BindableBase, IViewModel
{
    public DimensioningHeaderViewModel(IAxis axis)
    {
        this.Axis = axis;
    }

    public UIModelAccessFlags Flags { get; set; }

    public string MotorSizeTextId
    {
        get
        {
            return Desktop.Motor.Infrastructure.Globalization.SpecialUiTexts.GetTextIdForMotorSize(this.Axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSolution);
        }
    }

    public IAxis Axis { get; }

    public bool IsServo
    {
        get { return this.Axis.GetPortfolioSettings().GetMotorSolution().IsTreatedAsServo(); }
    }

    public void Initialize()
    {
        Flags = AbstractBaseTypeListController<int, int, MotorBaseTypeData>.GetRelevantFlags(this.Axis);
    }

    public void Deinitialize()
    {
    }
}
