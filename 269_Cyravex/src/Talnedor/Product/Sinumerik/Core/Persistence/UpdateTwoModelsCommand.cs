/*
 * Combines two update commands into one under its own action context. It reports that an update is
 * needed when either inner command's CanExecute returns true. When run, it executes both inner
 * commands in order, even if only one of them needed an update.
 */
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    /// <summary>
    /// Only the device goes to the base; the inner commands use their own graph and services.
    /// </summary>
    internal class UpdateTwoModelsCommand : UpdateCommandBase
    {
        readonly UpdateCommandBase _command1;
        readonly UpdateCommandBase _command2;

        public UpdateTwoModelsCommand(Device device, UpdateCommandBase command1, UpdateCommandBase command2) : base(device)
        {
            _command1 = command1;
            _command2 = command2;
        }


        protected override string CommandActionContext
        {
            get { return "Sinumerik.UpdateTwoModels"; }
        }


        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }


        protected override bool CheckExecuteParameter(object parameter)
        {
            // Short-circuits: when the first command returns true the second is not asked.
            return _command1.CanExecute(parameter) || _command2.CanExecute(parameter);
        }


        public override void ExecuteWithoutTransaction()
        {
            // Both run without a transaction of their own, so whatever transaction the caller
            // opens covers the first and second command together.
            _command1.ExecuteWithoutTransaction();
            _command2.ExecuteWithoutTransaction();
        }
    }
}
