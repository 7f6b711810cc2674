/*
 * Strategy for the DC link assignment service. It is an IControllerStrategy over
 * GetDcLinkAssignmentInput and GetDcLinkAssignmentResult, exposes a Result, and raises
 * ResultChanged and ServiceStateChanged, the latter carrying a SearchServiceState.
 */
using Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment;
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.Enums;
using Desktop.DCLink.UI.Backend.Models;

namespace Desktop.DCLink.UI.Backend
{
    public interface IDCLinkControllerStrategy : IControllerStrategy<GetDcLinkAssignmentInput, GetDcLinkAssignmentResult>
    {
        event EventHandler ResultChanged;
        event EventHandler<SearchServiceState> ServiceStateChanged;

        GetDcLinkAssignmentResult Result { get; }
    }
}
