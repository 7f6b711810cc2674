/*
 * Decides whether an observer may use register-all by matching its exact runtime type against a
 * fixed whitelist, so subclasses of a listed type do not qualify.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DriveOverview.UI.Backend;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Plugin.SizerCore
{
    public class ObserverUsageChecks : IObserverUsageChecks
    {
        public bool IsAllowedForRegisterAll(IChangeNotifiable changeNotifiable)
        {
            return WhiteList4RegisterAll.Contains(changeNotifiable.GetType());
        }
 
        private static readonly HashSet<Type> WhiteList4RegisterAll = new HashSet<Type>{typeof(DriveOverviewRefreshController)};
    }
}
