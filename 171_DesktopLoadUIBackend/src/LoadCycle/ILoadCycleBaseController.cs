/*
 * Defines the contract every load cycle controller shares, extending IController. It holds the
 * load cycle, its discretized load, search state and transmission, and offers save and
 * load-calculation calls. A string event signals data changes.
 */
using Desktop.Common.UI.Backend.Controller;

using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

using System;

namespace Desktop.Load.UI.Backend.LoadCycle
{
    public interface ILoadCycleBaseController : IController
    {
        event EventHandler<string> ControllerDataChanged;

        void SaveMechanicalSystem();

        void SaveGearbox();

        void CallCalculateLoadService(LoadCycleData input);

        MechanicalSystemDefinition GetMechanicalSystemDefinition();

        LoadCycleData LoadCycle { get; set; }

        DiscretizedLoad DiscretizedLoad { get; set; }

        SearchServiceState DiscretizationSearchServiceState { get; set; }

        /// <summary>
        /// Read-only, unlike the other state properties here, so callers cannot set the ratio
        /// directly.
        /// </summary>
        Double GearboxRatio { get; }

        Transmission Transmission { get; set; }
    }
}
