/*
 * Lets callers edit the additional powers of a DC link. Callers read the current AdditionalPowers
 * list and CalculatedPowerValues, pass a whole list to SaveAdditionalPowers, and toggle whether
 * these powers are considered. Three events report list, toggle and sum changes separately, and a
 * unit converter is exposed for display.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.DCLink.DomainModel;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Backend.DCLinkPower
{
    public interface IAdditionalPowerController : IController
    {
        event EventHandler AdditionalPowersChanged;
        event EventHandler ShouldConsiderAdditionalPowersChanged;
        event EventHandler AdditionalPowerSumChanged;
        IUnitConverter UnitConverter { get; }
        List<AdditionalPower> AdditionalPowers { get; }
        CalculatedPowerValues CalculatedPowerValues { get; }
        bool ShouldConsiderAdditionalPowers { get; }

        void SetShouldConsiderAdditionalPowers(bool shouldConsiderAdditionalPowers);
        void SaveAdditionalPowers(List<AdditionalPower> additionalPowers);
    }
}
