/*
 * Read-only carrier for the device, article number and user-selection service that MasterViewModel
 * consumes. All three values are set once in the constructor. MasterViewModel checks Device and
 * ArticleNumber for null before using them.
 */
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ValueObjects
{
    public class RuntimeOptionMetaInfos
    {
        public RuntimeOptionMetaInfos(Device device, string articleNumber, IUserSelectionService userSelectionService)
        {
            Device = device;
            ArticleNumber = articleNumber;
            UserSelectionService = userSelectionService;
        }

        public string ArticleNumber { get; }

        public Device Device { get; }

        public IUserSelectionService UserSelectionService { get; }
    }
}
