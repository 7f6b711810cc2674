/*
 * Exposes list, add, delete and move operations on a DC link's power groups, passing each call
 * straight to the DC link, and turns power grouping notifications into the PowerGroupingChanged
 * event. Initialize registers with the change observer and Deinitialize removes all of this
 * object's registrations. Between the two, every Notify call raises the event, whatever
 * notifications it carries.
 */
using Desktop.DCLink.Infrastructure.Adapter;
using Shared.DCLink.DomainModel;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Backend.DCLinkPower
{
    public class PowerGroupingController : IPowerGroupingController, IChangeNotifiable
    {
        #region Private Members

        private readonly IChangeObserver _changeObserver;

        private readonly IDCLink _dcLink;
        #endregion
        #region Public Members
        public event EventHandler PowerGroupingChanged;

        #endregion

        #region IChangeNotifiable

        Type IChangeNotifiable.GetType() => GetType();

        #endregion
        public IUnitConverter UnitConverter { get; }

        public PowerGroupingController(IChangeObserver changeObserver, 
            IDCLink dcLink, 
            IUnitConverter unitConverter)
        {
            _changeObserver = changeObserver;
            _dcLink = dcLink;
                
            UnitConverter = unitConverter;
        }

        #region IChangeObserver Related

        /// <summary>
        /// Register for events
        /// </summary>
        public void Initialize()
        {
            // Registers under the DC link's id for the power grouping notification alone.
            _changeObserver.Register(
                changeNotifiable: this,
                _dcLink.Id,
                new HashSet<int>
                {
                    DcLinkNotifications.PowerGroupingChanged
                });
        }

        /// <summary>
        /// Unregister from events
        /// </summary>
        public void Deinitialize()
        {
            // Removes every registration this object holds, so calling it without Initialize is
            // harmless only as far as the observer tolerates it.
            _changeObserver.UnRegisterAll(this);
        }

        #endregion

        private void DcLink_PowerGroupingChanged()
        {
            PowerGroupingChanged?.Invoke(this, EventArgs.Empty);
        }

        #region IController

        /// <summary>
        /// Passes the DC link's groups through without filtering.
        /// </summary>
        public IEnumerable<PowerGroupInfo> GetGrouping()
        {
            return _dcLink.GetPowerGroups();
        }

        public void AddNewGroup()
        {
            _dcLink.AddPowerGroup();
        }

        public void DeleteGroup(int targetGroupId)
        {
            _dcLink.RemovePowerGroup(targetGroupId);
        }

        public void MoveAxis(int targetGroupId, string axisId)
        {
            _dcLink.MoveAxisBetweenPowerGroups(targetGroupId, axisId);
        }

        #endregion


        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Every notification batch raises PowerGroupingChanged, and the contents of the set
            // are not examined.
            DcLink_PowerGroupingChanged();
        }
    }
}
