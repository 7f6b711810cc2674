/*
 * A row for one axis in the export dialog: its path, the topology name that can be edited, and
 * whether that name is valid, with a translated tooltip explaining why not. A user edit of the
 * name is pushed straight to the controller. Values that come from the controller, in the
 * constructor and in Update, are applied with _skipControllerUpdate set, so they are not echoed
 * back.
 */
using Desktop.DQ.UI.Backend.CreateMyConfig;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DQ.UI.Frontend.CreateMyConfig.ViewModels
{
    public class CmcTopologyNameUiItem : BindableBase
    {
        #region Properties

        private string _topologyNameTooltip;
        private bool _showTopologyNameTooltip;
        private string _topologyName;
        private bool _nameIsValid;
        /// <summary>
        /// While this flag is true, a change to TopologyName does not call
        /// Controller.SetTopologyName.
        /// </summary>
        private bool _skipControllerUpdate;

        public int Index { get; }
        public string AxisId { get; }
        public string AxisPath { get; }

        public string TopologyNameTooltip
        {
            get { return _topologyNameTooltip; }
            set { SetProperty(ref _topologyNameTooltip, value, nameof(TopologyNameTooltip)); }
        }

        public bool ShowTopologyNameTooltip
        {
            get { return _showTopologyNameTooltip; }
            set { SetProperty(ref _showTopologyNameTooltip, value, nameof(ShowTopologyNameTooltip)); }
        }

        public string TopologyName
        {
            get { return _topologyName; }
            set
            {
                // The controller is called only when the name actually changed and the change did
                // not come from the controller.
                if (SetProperty(ref _topologyName, value, nameof(TopologyName)))
                {
                    if (_skipControllerUpdate == false)
                    {
                        Controller.SetTopologyName(AxisId, _topologyName);
                    }
                }
            }
        }

        public bool NameIsValid
        {
            get { return _nameIsValid; }
            set { SetProperty(ref _nameIsValid, value, nameof(NameIsValid)); }
        }

        public ISizerGlobalization Globalization { get; }

        ICmcExportSettingsController Controller { get; }

        #endregion

        #region Constructor

        public CmcTopologyNameUiItem(CmcTopologyNameItem item, ISizerGlobalization globalization, ICmcExportSettingsController controller, int index)
        {
            // The flag must be set before TopologyName is assigned. Controller is still null at
            // that point and is assigned only below, so without the flag the setter would call
            // through a null reference.
            _skipControllerUpdate = true;

            AxisId = item.AxisNameInfo.AxisId;
            AxisPath = item.AxisNameInfo.AxisPath;
            TopologyName = item.AxisNameInfo.TopologyName;

            Globalization = globalization;
            Controller = controller;

            // This must come after Globalization is assigned, because HandleValidity uses it for
            // the tooltip text.
            HandleValidity(item);

            Index = index;
            _skipControllerUpdate = false;
        }

        private void HandleValidity(CmcTopologyNameItem item)
        {
            // A name is valid only if it is neither ambiguous nor syntactically invalid. When both
            // are true, the tooltip shows the syntax message, because that check comes first.
            NameIsValid = !item.TopologyNameIsAmbiguous && !item.TopologyNameHasInvalidSyntax;

            TopologyNameTooltip = string.Empty;

            if (item.TopologyNameHasInvalidSyntax)
            {
                TopologyNameTooltip = Globalization.GetTranslatedText("Sizer_ID_CmcExport_TopoNamingRules", true);
            }
            else if (item.TopologyNameIsAmbiguous)
            {
                TopologyNameTooltip = Globalization.GetTranslatedText("Sizer_ID_CmcExport_NameMustBeUnique", true);
            }

            // The tooltip is shown only when a message was set, so a valid name shows no tooltip.
            ShowTopologyNameTooltip = !string.IsNullOrWhiteSpace(TopologyNameTooltip);
        }

        #endregion

        /// <summary>
        /// This refreshes only validity and the tooltip. TopologyName, AxisId and Index keep their
        /// values.
        /// </summary>
        public void Update(CmcTopologyNameItem item)
        {
            _skipControllerUpdate = true;
            HandleValidity(item);
            _skipControllerUpdate = false;
        }
    }
}
