/*
 * Builds infeed report content. CreateInfeed and CreateLoadGroups return deferred factories, where
 * each Func produces one object when it is invoked. The UL or IEC overload of CreateInfeedView is
 * chosen by the model type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces
{
    public interface IInfeedCreator
    {
        IEnumerable<Func<object>> CreateInfeed(IReadOnlyExtensibleGroup infeedGroup);
        TableReportingObject CreateInfeedSettingsTable(IReadOnlyExtensibleGroup infeedGroup);
        Control CreateInfeedView(InfeedUlModel infeedModel, ICpdService cpdService);
        Control CreateInfeedView(InfeedIecModel infeedModel, ICpdService cpdService);
        /// <summary>
        /// Needs both the IEC infeed model and the load group model to draw one load group.
        /// </summary>
        Control CreateLoadgroupView(InfeedIecModel infeedModel, LoadGroupIecModel loadGroupIecModel, ICpdService cpdService);
        IEnumerable<Func<object>> CreateLoadGroups(IReadOnlyExtensibleGroup infeedGroup, IReadOnlyGroup loadGroup);
    }
}
