/*
 * Base view model for SinumerikMc integer options. It clamps the option range at 0 and commits the
 * AxesModelMc through the update handler whenever Value actually changes.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.ViewModels;

/// <summary>
/// This view model is a thin wrapper for int options specific for SinumerikMc to remove code duplication in the subclasses.
/// </summary>
internal class McIntegerOptionViewModel : IntegerOptionViewModelBase
{
    /// <summary>
    /// Protected, so only subclasses can create one. They pass in the model that is committed on
    /// every change.
    /// </summary>
    protected McIntegerOptionViewModel(IntegerOption option, IUpdateHandler updateHandler, AxesModelMc model) : base(option, updateHandler)
    {
        Model = model;
    }

    /// <summary>
    /// Clamps a negative bound to 0. For example, a base Max of -3 becomes 0, and a Max of 5 stays
    /// 5.
    /// </summary>
    public override int Max => base.Max < 0 ? 0 : base.Max;
    public override int Min => base.Min < 0 ? 0 : base.Min;

    protected AxesModelMc Model { get; }

    public override int Value
    {
        get => Option.Value;
        set
        {
            // Returning on an unchanged value avoids starting an update transaction.
            if (Option.Value == value)
            {
                return;
            }

            Option.Value = value;
            UpdateHandler.TransactionCompleted(Model);
        }
    }
}
