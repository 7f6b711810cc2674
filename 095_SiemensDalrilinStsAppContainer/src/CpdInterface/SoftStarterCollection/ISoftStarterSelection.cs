/*
 * Declares what a soft starter selection exposes: a typed collection of soft starters, a start
 * cycle chart, list, text, numeric and boolean input elements, and two lookups returning
 * protection options.
 */
using STS_3RW;
using STS_3RW.Model;
using STS_3RW.Model.FeederComponents;
using Sts.Engine;

using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection
{
    public interface ISoftStarterSelection
    {
        CpdCollection<SoftStarterElement, ISoftStarter> SoftStarters { get; }
        CpdChartElement SelectedStartCycleChart { get; }
        CpdListInputElement ControlSupplyVoltage { get; }
        CpdListInputElement RatedOperationalVoltage { get; }
        CpdListInputElement TypeOfTerminals { get; }
        CpdTextInputElement FinalArticleNumber { get; }
        CpdNumericInputElement RealStartingTime { get; }
        /// <summary>
        /// Coordination type 1 and type 2 feeder components are separate list inputs, not one list
        /// filtered by type.
        /// </summary>
        CpdListInputElement FeederComponentsCoordinationType1 { get; }
        CpdListInputElement FeederComponentsCoordinationType2 { get; }
        CpdListInputElement Contactors { get; }
        CpdListInputElement Accessories { get; }
        CpdBooleanInputElement IsSelectedSoftStarterInsideDelta { get; }
        CpdBooleanInputElement IsContactorMandatory { get; }
        /// <summary>
        /// IEC options are keyed by coordination type, while UL options are keyed by SCCR type.
        /// </summary>
        IecProtectionOptions GetIecProtectionOptions(CoordinationType coordinationType);
        UlProtectionOptions GetUlProtectionOptions(SCCRType sccrType);
    }
}
