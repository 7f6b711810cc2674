/*
 * Keeps the article information of one control unit adapter current: Initialize registers this
 * controller with the change observer under the adapter's Id for the two notification codes in the
 * set below, Deinitialize unregisters it, and each Notify call reloads the complete product
 * article information through the base class.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class ArticlesController : ArticleControllerBase<IReadonlyControlUnitAdapter>, IChangeNotifiable
    {
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Codes handed to the observer at registration; Notify does not inspect which of them
        /// arrived and always does a full reload.
        /// </summary>
        private readonly HashSet<int> _controlUnitNotifications = new()
        {
            90103,
            90104
        };

        public ArticlesController(IChangeObserver changeObserver,
            IReadonlyControlUnitAdapter cu)
            : base(cu)
        {
            _changeObserver = changeObserver;
        }

        public override void Deinitialize()
        {
            _changeObserver.UnRegister(this, _adapter.Id);
        }

        public override void Initialize()
        {
            _changeObserver.Register(this, _adapter.Id, _controlUnitNotifications);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            UpdateCompleteProductArticlesInformations();
        }

        /// <summary>
        /// Explicit interface member that gives the observer the runtime type of this controller.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
