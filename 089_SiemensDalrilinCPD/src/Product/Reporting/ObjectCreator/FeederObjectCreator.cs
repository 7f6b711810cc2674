/*
 * Builds the report parts for one feeder: the settings table, the SLD control, infobox text, the
 * display name and the info text. Each method resolves the feeder from its group with the base
 * GetFeeder and branches on IFeederIec before IFeederUl. Helper creators are built fresh on each
 * call from Service and CpdService. Only ShowProperties is kept as a field, and it decides whether
 * infobox text is produced at all.
 */
using System.Windows.Controls;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Ui;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator.Feeder;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    internal class FeederObjectCreator : ObjectCreatorBase, IFeederObjectCreator
    {
        /// <summary>
        /// Visibility checker used only by CreateInfoboxRtf. It is built once with the status
        /// calculation service taken from the container.
        /// </summary>
        private readonly ShowProperties m_Properties;

        public FeederObjectCreator(ICpdServiceContainer service, ICpdService? cpdService)
            : base(service, cpdService)
        {
            // The null-conditional means a null container passes a null status calculation service
            // instead of throwing here.
            m_Properties = new ShowProperties(cpdService, service?.Backend.StatusCalculationService);
        }

        public TableReportingObject CreateSettingsTable(IReadOnlyGroup feederGroup)
        {
            if (feederGroup is null)
            {
                // A null group returns null here, while a feeder that is neither IEC nor UL gets
                // an empty table.
                return null;
            }

            var feeder = GetFeeder(feederGroup);
            if (feeder is IFeederIec feederIec)
            {
                var creator = new SettingsTableCreatorIec(Service, CpdService);
                return creator.CreateTable(feederIec);
            }

            if (feeder is IFeederUl feederUl)
            {
                var creator = new SettingsTableCreatorUl(Service, CpdService);
                return creator.CreateTable(feederUl);
            }

            return new TableReportingObject();
        }

        public Control? CreateSld(IReadOnlyExtensibleGroup feederGroup)
        {
            if (feederGroup is null)
            {
                return null;
            }

            // Both branches use the same SldCreator type but call different entry points. Each
            // receives the original group as well as the typed feeder.
            var feeder = GetFeeder(feederGroup);
            if (feeder is IFeederIec feederIec)
            {
                var creator = new SldCreator(Service, CpdService);
                return creator.CreateIec(feederGroup, feederIec);
            }

            if (feeder is IFeederUl feederUl)
            {
                var creator = new SldCreator(Service, CpdService);
                return creator.CreateUl(feederGroup, feederUl);
            }

            return null;
        }

        public string CreateInfoboxRtf(IReadOnlyGroup feederGroup)
        {
            if (feederGroup is null)
            {
                return null;
            }

            var feeder = GetFeeder(feederGroup);
            // The IEC visibility check takes the group and the feeder, while the UL check takes
            // only the group. An IEC feeder that is not visible falls to the UL test, which
            // matches only if it also implements IFeederUl.
            if (feeder is IFeederIec feederIec && m_Properties.IsVisibleIec(feederGroup, feederIec))
            {
                var creator = new InfoboxTextCreator(CpdService);
                return creator.GetIecText(feederIec);
            }

            if (feeder is IFeederUl feederUl && m_Properties.IsVisibleUl(feederGroup))
            {
                var creator = new InfoboxTextCreator(CpdService);
                return creator.GetUlText(feederUl);
            }

            return null;
        }

        public string GetDisplayName(IReadOnlyGroup feederGroup)
        {
            // No null check on the group: whatever GetFeeder returns, a null feeder gives a null
            // display name.
            return GetFeeder(feederGroup)?.DisplayName;
        }

        public string CreateInfoText(IReadOnlyGroup feederGroup)
        {
            if (feederGroup is null)
            {
                return null;
            }

            // Info text exists only for IEC feeders whose associated load is user-defined. Every
            // other feeder gets an empty string, while a null group gets null.
            var feeder = GetFeeder(feederGroup) as IFeederIec;
            if (feeder is not null && feeder.AssociatedLoad.IsUserDefinedLoad)
            {
                var settingResource = new FeederSettingsResources(Service, feeder, null);
                return settingResource.Text_InfoText;
            }

            return string.Empty;
        }
    }
}
