/*
 * Wraps an IntegerOption and turns each real change of its value into one completed transaction on
 * the 808D Advanced filter model.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.ViewModels
{
    internal class IntegerOptionViewModel : IntegerOptionViewModelBase
    {
        private readonly IUpdateHandler _updateHandler;

        public IntegerOptionViewModel(IntegerOption option, IUpdateHandler updateHandler) : base(option, updateHandler)
        {
            _updateHandler = updateHandler;
        }

        public override int Value
        {
            get => Option.Value;
            set
            {
                // An unchanged value returns early, so rebinding the same number starts no
                // transaction.
                if (Option.Value == value) return;

                // Gets the model before the option writes, relying on the option changing this
                // same handler's model, so the commit below carries the new value.
                var model = _updateHandler.GetFilterModel808DA();
                Option.Value = value;

                UpdateHandler.TransactionCompleted(model);
            }
        }
    }
}
