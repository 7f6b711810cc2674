/*
 * Lets callers edit how axes are split into power groups. Callers read the grouping, add groups,
 * delete a group by id, and move an axis by its string id into a target group.
 * PowerGroupingChanged announces updates.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.DCLink.DomainModel;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Backend.DCLinkPower
{
    public interface IPowerGroupingController : IController
    {
        IUnitConverter UnitConverter { get; }

        IEnumerable<PowerGroupInfo> GetGrouping();

        event EventHandler PowerGroupingChanged;
        void AddNewGroup();
        void DeleteGroup(int targetGroupId);
        void MoveAxis(int targetGroupId, string axisId);
    }
}
