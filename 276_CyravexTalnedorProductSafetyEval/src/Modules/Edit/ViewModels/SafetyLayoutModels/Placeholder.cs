/*
 * An empty slot in a block channel. It passes itself as the parameter of its add and delete
 * commands, so the handler can find its index in the block's lists; Block gives the first slot of
 * a channel a null delete command.
 */
using Cyravex.Base.Ui.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels.SafetyLayoutModels
{
    internal class Placeholder : ComponentBase
    {
        public Placeholder(DelegateCommand<object> addCommand, DelegateCommand<object> deleteCommand)
        {
            AddCommand = addCommand;
            AddCommandParameter = this;
            DeleteCommand = deleteCommand;
            DeleteCommandParameter = this;
        }

        public DelegateCommand<object> AddCommand { get; }
        public object AddCommandParameter { get; }
        public DelegateCommand<object> DeleteCommand { get; }
        public object DeleteCommandParameter { get; }
    }
}
