/*
 * Edits a floating-point axes option, keeps its bounds from going below zero, and commits each
 * real change to the axes model through the update handler.
 */
using System;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.ViewModels;

internal class DoubleOptionViewModel : DoubleOptionViewModelBase
{
    private readonly AxesModelOne _model;

    public DoubleOptionViewModel(DoubleOption option, IUpdateHandler updateHandler, AxesModelOne model) : base(
        option,
        updateHandler)
    {
        _model = model;
    }

    /// <summary>
    /// Negative bounds are raised to zero. A base Max of -5 becomes 0, and a base Min of 2 stays 2.
    /// </summary>
    public override double Max => Math.Max(base.Max, 0);

    public override double Min => Math.Max(base.Min, 0);

    public override double Value
    {
        get => Option.Value;
        set
        {
            // A difference smaller than double.Epsilon can only be zero, so only an identical
            // value skips the transaction.
            if (Math.Abs(Option.Value - value) < double.Epsilon)
            {
                return;
            }

            Option.Value = value;
            UpdateHandler.TransactionCompleted(_model);
        }
    }
}
