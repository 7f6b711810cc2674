/*
 * Builds the UL single-line diagram for a load feeder whose electrical load is user-defined,
 * always through the plain user-defined-load strategy with a UL component creator. Unlike the IEC
 * variant, it has no drive branch, no status initialisation and no info popup. The constructor
 * sets an initial height and scale and then builds the components, after which the strategy
 * supplies the final width and height.
 */
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.SLD.Strategy;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels
{
    internal class SingleLineDiagramUserLoadUlViewModel : SingleLineDiagramBaseViewModel
    {
        private readonly LoadFeederUlModel m_LoadFeederUlModel;
        private readonly IElectricalLoadUl? m_ElectricalLoadUl;
        private readonly UserDefinedLoadModel? m_UserDefinedLoadUl;

        public SingleLineDiagramUserLoadUlViewModel(
            LoadFeederUlModel loadFeederModel,
            ICpdService? cpdService,
            bool showProperties,
            bool showInsideOutsideText)
            : base(cpdService, showProperties, showInsideOutsideText, loadFeederModel?.LoadFeederName, false, null, ElectricalStandard.UL)
        {
            m_LoadFeederUlModel = loadFeederModel;
            LoadFeederGroup     = m_LoadFeederUlModel?.Group;
            m_ElectricalLoadUl  = m_LoadFeederUlModel?.ElectricalLoad;
            m_UserDefinedLoadUl = m_ElectricalLoadUl?.UserDefinedLoad;

            // When the model, its load or its user-defined load is missing, nothing is built and
            // NavigateHeader stays unset.
            if (m_UserDefinedLoadUl is not null)
            {
                Height = SldUtility.GetSldHeightForUserDefinedLoad(m_ElectricalLoadUl!.LoadLocation);
                SetScaleTransform(System.Windows.SystemParameters.PrimaryScreenHeight);
                CreateSldComponents();
                NavigateHeader = ElectricalLoadDisplayName;
            }
        }

        private protected override void NavigateCommandAction() => Navigate(m_ElectricalLoadUl);

        protected sealed override void CreateSldComponents()
        {
            if (m_UserDefinedLoadUl is not null)
            {
                // The Width passed here is whatever value the view model holds before this call,
                // since this method assigns Width from the strategy only afterwards.
                UlSldComponentCreator ulComponentCreator = new(
                    m_CpdService,
                    m_LoadFeederUlModel,
                    m_ElectricalLoadUl,
                    m_CpdService?.CpdDataProvider?.InfeedHelperUl.GetInfeedSettings(m_LoadFeederUlModel.Feeder),
                    LoadFeederGroup,
                    Width,
                    m_IsFromReport);
                UserDefinedLoadSldComponentStrategy userLoadSldCreator = new(m_UserDefinedLoadUl, ulComponentCreator, m_ElectricalLoadUl, m_ShowInsideOutsideText);
                userLoadSldCreator.Components.ToList().ForEach(ComponentCollection.Add);
                userLoadSldCreator.Connections.ToList().ForEach(ConnectionCollection.Add);
                SeparationViewModel   = userLoadSldCreator.SeparationViewModel;
                SeparatorPositionTop  = SeparationViewModel.Top;
                // Both dimensions come from the strategy, so the height set in the constructor
                // lasts only until this point.
                Width                 = userLoadSldCreator.Width;
                Height                = userLoadSldCreator.CanvasHeight;
            }
        }

        /// <summary>
        /// The control-device group is null when the model or its feeder is missing.
        /// </summary>
        protected override bool CanUpdateSld(Cyravex.Plugin.GraphChangeSet changes)
            => CanUpdateSld(changes, m_LoadFeederUlModel?.Feeder?.ControlDevicesGroup);
    }
}
