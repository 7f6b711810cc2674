/*
 * Feeds the DC link state machine its input and receives its results. GetInputData builds an
 * assignment request from the DC link, and change notifications for the link raise InputChanged.
 * Each result handed back through SetSearchServiceResult is stored and announced through
 * ResultChanged. RegisterForEvents and UnregisterFromEvents bracket the observer subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend;

public sealed class
   DCLinkControllerStrategy : IDCLinkControllerStrategy, IChangeNotifiable
{
   private readonly IReadOnlyDCLink _dcLink;
   private readonly IChangeObserver _changeObserver;
   private readonly IDimSpecProviderFactory _dimSpecProviderFactory;
   /// <summary>
   /// Only notifications with this id on the DC link reach Notify.
   /// </summary>
   private readonly HashSet<int> _dclinkNotifications = [80003];

   private GetDcLinkAssignmentResult _result;
   public GetDcLinkAssignmentResult Result
   {
      get => _result;
      // Raises ResultChanged on every assignment, even when the same result is set again.
      set
      {
         _result = value;
         ResultChanged?.Invoke(this, EventArgs.Empty);
      }
   }

   public event EventHandler ResultChanged;

   public event EventHandler InputChanged;

   public event EventHandler<SearchServiceState> ServiceStateChanged;

   public DCLinkControllerStrategy(IReadOnlyDCLink dcLink,
      IChangeObserver changeObserver,
      IDimSpecProviderFactory dimSpecProviderFactory)
   {
      _dcLink = dcLink;
      _changeObserver = changeObserver;
      _dimSpecProviderFactory = dimSpecProviderFactory;
      _result = new GetDcLinkAssignmentResult();
   }

   /// <summary>
   /// Creates a new dim spec provider on each call, and turns a null validated axis list into an
   /// empty array so the request never carries null axes.
   /// </summary>
   public GetDcLinkAssignmentInput GetInputData()
   {
      var dcLinkDimSpecProvider = _dimSpecProviderFactory.Create(_dcLink.Id);
      return new GetDcLinkAssignmentInput
      {
         DimSpecProvider = dcLinkDimSpecProvider,
         ValidationResult = _dcLink.GetValidationResult(),
         AssignedAxes = _dcLink.GetValidatedAxes()?.ToArray() ?? []
      };
   }

   public ValidationState GetStateOfInputs()
   {
      // Always reports Done, regardless of the DC link's contents.
      return ValidationState.Done;
   }

   public void RegisterForEvents()
   {
      _changeObserver.Register(this, _dcLink.Id, _dclinkNotifications);
   }

   public void UnregisterFromEvents()
   {
      _changeObserver.UnRegisterAll(this);
   }

   public void SetSearchServiceProgress(int progress)
   {
   }

   public void SetSearchServiceResult(GetDcLinkAssignmentResult result)
   {
      Result = result;
   }

   public void SetSearchServiceState(SearchServiceState state)
   {
      ServiceStateChanged?.Invoke(this, state);
   }

   /// <summary>
   /// Ignores what the notifications contain; any delivered notification counts as an input change.
   /// </summary>
   public void Notify(IReadOnlySet<OccurredNotifications> notifications)
   {
      InputChanged?.Invoke(this, EventArgs.Empty);
   }

   Type IChangeNotifiable.GetType()
   {
      return GetType();
   }
}
