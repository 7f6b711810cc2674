using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Starter Specific view model for SLD generation
    /// </summary>
    internal class StartConfigViewModel : SldConfigViewModel
    {
        /// <summary>
        /// It adds nothing beyond the shared component and connection collections.
        /// </summary>
        public StartConfigViewModel()
        {
        }
    }
}
