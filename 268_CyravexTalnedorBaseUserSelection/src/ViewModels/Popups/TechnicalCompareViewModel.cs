/*
 * Popup view model that hosts a technical compare area from the user selection service and closes
 * itself with the article picked there. Each Refresh disposes the previous area, requests a fresh
 * one and loads it with the given mlfbs. Dispose also releases the area.
 */
using Cyravex.Base.AppComponents;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.Popups
{
    public class TechnicalCompareViewModel : BasePopupViewModel
    {
        private readonly IUserSelectionService _userSelectionService;
        private ITechnicalCompareArea _compareArea;

        public TechnicalCompareViewModel(IUserSelectionService userSelectionService)
        {
            _userSelectionService = userSelectionService;
        }

        public ITechnicalCompareArea CompareArea
        {
            get { return _compareArea; }
            set
            {
                _compareArea = value;
                RaisePropertyChanged(nameof(CompareArea));
            }
        }

        /// <summary>
        /// Given to the area as its selection callback; closing as Valid returns the mlfb as the
        /// popup result.
        /// </summary>
        private void ArticleSelectedAction(string mlfb)
        {
            ClosePopup(PopupCloseStates.Valid, mlfb);
        }

        private void CleanUp()
        {
            CompareArea?.Dispose();
            CompareArea = null;
        }

        private void DefineCompareArea()
        {
            CleanUp();

            // TaskScheduler.FromCurrentSynchronizationContext throws if the calling thread has no
            // synchronization context, so Refresh must run on a thread that has one, such as the
            // UI thread.
            CompareArea = _userSelectionService.GetTechnicalCompareArea(true, new object[] { TaskScheduler.FromCurrentSynchronizationContext(), TechnicalCompareOptions.FreezeFirstDataColumn }, ArticleSelectedAction);
        }

        public override void Dispose()
        {
            base.Dispose();
            CleanUp();
        }

        public void Refresh(IEnumerable<string> mlfbsToCompare)
        {
            base.Refresh();

            DefineCompareArea();
            CompareArea?.Refresh(mlfbsToCompare.ToList(), new List<string>(), false, false);
        }
    }
}
