/*
 * Builds the single-line-diagram views of a feeder that go into a report, with one path for IEC
 * feeders and one for UL feeders. Each path wraps the feeder in a load feeder model named after
 * its load feeder group. It then sets visibility inputs with the report flag and the
 * inside/outside text on, and lets ShowProperties decide whether properties appear. The resulting
 * view model becomes the DataContext of a new SingleLineDiagramView. Both paths share the CPD
 * service and one ShowProperties instance, both built in the constructor.
 */
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator.Feeder
{
    internal class SldCreator
    {
        private readonly ShowProperties m_Properties;
        private readonly ICpdService m_CpdService;

        public SldCreator(ICpdServiceContainer service, ICpdService cpdService)
        {
            m_CpdService = cpdService;
            // If service is null, the null-conditional makes the status calculation service handed
            // to ShowProperties null as well.
            m_Properties = new ShowProperties(cpdService, service?.Backend.StatusCalculationService);
        }

        public Control CreateIec(IReadOnlyGroup feederGroup, IFeederIec? feeder)
        {
            // A missing feeder yields no view, so the caller gets null instead of a diagram.
            if (feeder == null)
            {
                return null;
            }

            // The group name is read through the null-conditional, so a feeder without a load
            // feeder group gets a null name.
            var sldModel = new LoadFeederIecModel(feeder, feeder.LoadFeederGroup?.GetName());
            var visibilityInputs = new SldVisibilityInputs
            {
                ShowProperties = m_Properties.IsVisibleIec(feederGroup, feeder),
                ShowInsideOutsideText = true,
                FromReport = true
            };

            var viewModel = new SingleLineDiagramIecViewModel(sldModel, m_CpdService, visibilityInputs);

            var view = new SingleLineDiagramView
            {
                DataContext = viewModel
            };

            return view;
        }

        public Control CreateUl(IReadOnlyExtensibleGroup feederGroup, IFeederUl? feederUl)
        {
            if (feederUl != null)
            {
                // Unlike the IEC path, the visibility check gets only the group and not the
                // feeder.
                var sldModel = new LoadFeederUlModel(feederUl, feederUl.LoadFeederGroup?.GetName());
                var visibilityInputs = new SldVisibilityInputs
                {
                    ShowProperties = m_Properties.IsVisibleUl(feederGroup),
                    ShowInsideOutsideText = true,
                    FromReport = true
                };

                var viewModel = new SingleLineDiagramUlViewModel(sldModel, m_CpdService, visibilityInputs);

                var view = new SingleLineDiagramView
                {
                    DataContext = viewModel
                };

                return view;
            }

            // Same outcome as the IEC path: no feeder means null is returned.
            return null!;
        }
    }
}
