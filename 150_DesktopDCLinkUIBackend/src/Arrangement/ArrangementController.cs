/*
 * Keeps a UI-facing view of one DC link arrangement, taken from the project by device id, up to
 * date and writes user edits back to that DC link. Initialize subscribes to the arrangement
 * strategy's ResultChanged event and registers with the change observer for three notification
 * ids. Notify then sends each id to a handler that re-reads the DC link and rebuilds the immutable
 * State record, the validation flags, the limits or the capacitor module count, raising the
 * matching event. Toolbar edits go through a fixed table of strategies: GetToolbarOperations
 * offers the strategies that support the current State, and ApplyToolbarOperationResult sends a
 * result to the handler paired with its strategy type. Deinitialize undoes both subscriptions, so
 * it must be paired with Initialize.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;

using Shared.DCLink.ApplicationServices.SS_GetCapacitorModule;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Arrangement.Operation;
using Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.Arrangement;

public sealed class ArrangementController : IArrangementController, IController, IChangeNotifiable
{
		private readonly IDCLink _dcLink;
		private readonly IChangeObserver _changeObserver;
		private readonly GetSingleAxisArrangementControllerStrategy _getArrangementControllerStrategy;

		/// <summary>
		/// Built once in the constructor; its order is the order GetToolbarOperations yields, and
		/// each strategy type appears once, so the type lookup in ApplyToolbarOperationResult finds
		/// at most one handler.
		/// </summary>
		private readonly Operation[] _toolbarOperations;
		private ArrangementState _state;
		private readonly ICsmTemporaryIdProvider _csmTemporaryIdProvider;
		private readonly IServiceBase<GetCapacitorModuleInput, GetCapacitorModuleResult> _getCapacitorModule;

		/// <summary>
		/// Pairs a toolbar strategy with the handler that writes its result to the DC link; the
		/// move, split and rearrange strategies share one handler because each of their results
		/// only carries new order information.
		/// </summary>
		private sealed record Operation(IOperation Strategy, Action<OperationResult> ResultHandler);

		public event EventHandler? ArrangementStateChanged;
		public event EventHandler? ArrangementValidationStateChanged;
		public event EventHandler? ArrangementValidationResultChanged;
		public event EventHandler? LimitsChanged;
		public event EventHandler? NumberOfCapacitorModulesChanged;
		public DimensionValidationResult? ArrangementDimensionValidationResult { get; private set; }
		public bool ValidationIsPending { get; private set; }
		public bool ArrangementValidationIsPending { get; private set; }
		public double? MaxWidth { get; private set; }
		public double? MaxHeight { get; private set; }
		public double? MaxDepth { get; private set; }
		public bool IsDcLinkValid { get; private set; }
		public int NumberOfCapacitorModules { get; private set; }

		public ArrangementState State
		{
				get => _state;
				private set
				{
						// State is replaced through `with` copies, so this check compares whole
						// values; assigning an equal state raises no ArrangementStateChanged.
						if (_state.Equals(value))
						{
								return;
						}

						_state = value;
						ArrangementStateChanged?.Invoke(this, EventArgs.Empty);
				}
		}

		public ArrangementController(
				IChangeObserver changeObserver,
				Shared.Project.Infrastructure.Adapter.Interfaces.IProject project,
				string deviceId,
				GetSingleAxisArrangementControllerStrategy getArrangementControllerStrategy,
				ICsmTemporaryIdProvider csmTemporaryIdProvider,
				IFeatureToggleState featureToggle,
				IServiceBase<GetCapacitorModuleInput, GetCapacitorModuleResult> ssGetCapacitorModule)
		{
				_changeObserver = changeObserver;
				_getArrangementControllerStrategy = getArrangementControllerStrategy;
				// The DC link is looked up once; every later read and write goes to this instance.
				_dcLink = project.GetDCLinkById(deviceId);
				_state = new ArrangementState();
				_csmTemporaryIdProvider = csmTemporaryIdProvider;
				_getCapacitorModule = ssGetCapacitorModule;

				_toolbarOperations = new[]
				{
						new Operation(new InsertClearance(), InsertClearance),
						new Operation(new EditClearance(), EditClearance),
						new Operation(new DeleteClearance(), DeleteClearance),
						new Operation(new MoveLeft(), SetArrangementOrderInformation),
						new Operation(new MoveRight(), SetArrangementOrderInformation),
						new Operation(new MoveUp(), SetArrangementOrderInformation),
						new Operation(new MoveDown(), SetArrangementOrderInformation),
						new Operation(new Split(), SetArrangementOrderInformation),
						new Operation(new Rearrange(), SetArrangementOrderInformation),
						new Operation(new AddBridges(), AddBridges),
						new Operation(new DeleteBridges(), DeleteBridges),
						new Operation(new ResetConfiguration(), ResetConfiguration),
						new Operation(new AddCsm(_csmTemporaryIdProvider), AddCsm),
						new Operation(new DeleteCsm(), DeleteCsm)
				};
				ArrangementValidationIsPending = false;
		}

		public void Initialize()
		{
				// The strategy may be absent, in which case State.Items is only refreshed through
				// UpdateState overloads that are called from elsewhere; Deinitialize repeats the
				// same check before unsubscribing.
				if (_getArrangementControllerStrategy is not null)
				{
						_getArrangementControllerStrategy.ResultChanged += OnGetArrangementResultChanged;
				}

				_changeObserver.Register(this, _dcLink.Id, new HashSet<int>
				{
						80012, // ValidationStateChange
						80019, // ValidationResultChanged
						80039 // NumberOfCapacitorModulesChanged
				});

				// Initial pull, so validation, bridge state, validity and the capacitor module
				// count reflect the DC link before any notification arrives.
				OnArrangementValidationStateChanged(this, EventArgs.Empty);
				OnNumberOfCapacitorModulesChanged(this, EventArgs.Empty);
		}

		public void Deinitialize()
		{
				if (_getArrangementControllerStrategy is not null)
				{
						_getArrangementControllerStrategy.ResultChanged -= OnGetArrangementResultChanged;
				}

				_changeObserver.UnRegisterAll(this);
		}

		/// <summary>
		/// Called only when arrangement validation reaches Done, so the Max properties can lag
		/// behind values just written by the SetMax methods until the next validation finishes.
		/// </summary>
		private void OnLimitsChaged()
		{
				MaxWidth = _dcLink.GetArrangementMaxWidth();
				MaxHeight = _dcLink.GetArrangementMaxHeight();
				MaxDepth = _dcLink.GetArrangementMaxDepth();

				LimitsChanged?.Invoke(this, EventArgs.Empty);
		}

		private void OnNumberOfCapacitorModulesChanged(object? sender, EventArgs e)
		{
				NumberOfCapacitorModules = GetNumberOfCapacitorModules();

				NumberOfCapacitorModulesChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The validation result is read before the state is checked; the pending flag and
		/// dimension result change only for Done or Pending, and any other state leaves them as
		/// they were while the bridge state and validity are still refreshed.
		/// </summary>
		private void OnArrangementValidationStateChanged(object? sender, EventArgs e)
		{
				var result = _dcLink.GetValidationResultForArrangement();

				if (_dcLink.GetValidationStateForArrangement() == ValidationState.Done)
				{
						OnLimitsChaged();
						ArrangementValidationIsPending = false;
						ArrangementDimensionValidationResult = result.DimensionValidationResult;
				}
				else if (_dcLink.GetValidationStateForArrangement() == ValidationState.Pending)
				{
						ArrangementValidationIsPending = true;
				}

				UpdateState(result);

				UpdateDcLinkValid();

				// Passes the caller's sender and args through unchanged, so listeners see this
				// controller as sender when the call comes from Initialize or Notify.
				ArrangementValidationStateChanged?.Invoke(sender, e);
		}

		private void OnGetArrangementResultChanged(object? sender, EventArgs e)
		{
				// Ignores events from any other sender and events whose strategy has no result
				// yet.
				if (sender is not GetSingleAxisArrangementControllerStrategy { Result: { } actualResult })
				{
						return;
				}

				UpdateState(actualResult);
				UpdateDcLinkValid();
		}

		/// <summary>
		/// Replaces the items after UpdateSplitters and keeps the selection only if its item id is
		/// still among them; for example, if the selected item is gone after a rearrange, Selection
		/// becomes null.
		/// </summary>
		private void UpdateState(GetDcLinkArrangementResult result)
		{
				var arrangedItems = result.ArrangedItems.UpdateSplitters();
				var containsSelectedItem = arrangedItems.ContainsAny(State.Selection?.ItemId);

				State = State with
				{
						Items = arrangedItems,
						Selection = containsSelectedItem ? State.Selection : null,
						HasConfiguredPowerComponent = result.IsPowerComponentsConfigured,
						HasOrderData = _dcLink.GetArrangementOrderData().Any()
				};

		}

		/// <summary>
		/// Actual pack count comes from the bridge packs ordered on the DC link, and the needed
		/// count comes from the validation values, so the two can differ until the user adds or
		/// deletes packs.
		/// </summary>
		private void UpdateState(ValidateDcLinkArrangementResult result)
		{
				State = State with
				{
						ReinforcedBridges = new ReinforcedBridgesState
						{
								ActualPackCount = _dcLink.GetOrderedDCLinkBridgesPackCount(),
								NeededPackCount = result.ValidationValues.NeededBridgesPackCount,
								ValidationResult = GetReinforcedBridgesValidationResult(result)
						},
						HasOrderData = _dcLink.GetArrangementOrderData().Any()
				};
		}

		private void UpdateState(SelectionInfo? selection)
		{
				State = State with { Selection = selection };
		}

		public void SetShowPowerComponents(bool value)
		{
				// Without a DC link this call does nothing, and the getter below then reports
				// true.
				_dcLink?.SetShowPowerComponents(value);
		}

		public bool GetShowPowerComponents()
		{
				return _dcLink?.GetShowPowerComponents() ?? true;
		}

		public void SetMaxWidth(double? maxWidth)
		{
				// Only writes to the DC link; MaxWidth, MaxHeight and MaxDepth on this controller
				// are refreshed later, when validation reports Done.
				_dcLink.SetArrangementMaxWidth(maxWidth);
		}

		public void SetMaxHeight(double? maxHeight)
		{
				_dcLink.SetArrangementMaxHeight(maxHeight);
		}

		public void SetMaxDepth(double? maxDepth)
		{
				_dcLink.SetArrangementMaxDepth(maxDepth);
		}

		/// <summary>
		/// A validation result change only recomputes validity; State and the limits stay as they
		/// are.
		/// </summary>
		private void OnValidationResultChanged(object sender, EventArgs e)
		{
				UpdateDcLinkValid();
		}

		/// <summary>
		/// Valid when the common result is Ok, or when it is Warning and the DC link's own result
		/// is Ok. Common Warning with own Ok gives true, common Warning with own Warning gives
		/// false, and common Error gives false. With no DC link the common result counts as Ok, so
		/// the result is true.
		/// </summary>
		private void UpdateDcLinkValid()
		{
				var arrangement = _dcLink?.GetCommonValidationResult() ?? ValidationResult.Ok;
				IsDcLinkValid = (arrangement == ValidationResult.Ok || (_dcLink?.GetValidationResult()
						== ValidationResult.Ok && arrangement == ValidationResult.Warning));

				ValidationIsPending = _dcLink?.GetCommonValidationState() == ValidationState.Pending;

				ArrangementValidationResultChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Check order matters: any combi construction makes the result Irrelevant even when the
		/// pack-count warning flag is set; otherwise the warning wins, and without a relevant motor
		/// module the result is Irrelevant rather than Ok.
		/// </summary>
		private static ValidationResult GetReinforcedBridgesValidationResult(ValidateDcLinkArrangementResult result)
		{
				var allArrangementItems = result.Arrangement.SelectMany(row => row);

				if (allArrangementItems.Any(x => x.TypeInfo.TypeOfConstruction.IsCombi()))
				{
						return ValidationResult.Irrelevant;
				}
				if (result.ValidationFlags.BridgesPackCountWarning)
				{
						return ValidationResult.Warning;
				}
				return !allArrangementItems.Any(ArrangementBridgesCountHelper.IsRelevantMotormodule)
										? ValidationResult.Irrelevant
										: ValidationResult.Ok;
		}

		/// <summary>
		/// Each id is checked on its own, so a batch holding several ids runs several handlers in
		/// this order.
		/// </summary>
		public void Notify(IReadOnlySet<OccurredNotifications> notifications)
		{
				if (notifications.ContainsAnyNotifications(80012))
				{
						OnArrangementValidationStateChanged(this, EventArgs.Empty);
				}

				if (notifications.ContainsAnyNotifications(80019))
				{
						OnValidationResultChanged(this, EventArgs.Empty);
				}

				if (notifications.ContainsAnyNotifications(80039))
				{
						OnNumberOfCapacitorModulesChanged(this, EventArgs.Empty);
				}
		}

		/// <summary>
		/// The selection is built from the current items; if it equals the current one, no state
		/// event is raised.
		/// </summary>
		public void UpdateSelection(string selectedItemId)
		{
				var selection = State.Items.CreateSelectionInfo(selectedItemId);

				UpdateState(selection);
		}

		/// <summary>
		/// Deferred query: IsSupported is evaluated against State at the time the caller
		/// enumerates, not at the time of this call.
		/// </summary>
		public IEnumerable<IOperation> GetToolbarOperations()
		{
				return _toolbarOperations
						.Select(operation => operation.Strategy)
						.Where(strategy => strategy.IsSupported(State));
		}

		/// <summary>
		/// The selection is applied first, raising ArrangementStateChanged before the DC link is
		/// changed. The handler is matched by exact runtime type, so a result whose type is not in
		/// the table only updates the selection.
		/// </summary>
		public void ApplyToolbarOperationResult(OperationResult result)
		{
				if (result == null)
				{
						return;
				}

				State = State with { Selection = result.Selection };

				var operation = _toolbarOperations
						.FirstOrDefault(x => x.Strategy.GetType() == result.OperationType)?
						.ResultHandler;

				operation?.Invoke(result);
		}

		private void InsertClearance(OperationResult result)
		{
				_dcLink.InsertClearance(result.Clearance, result.OrderData);
		}

		private void EditClearance(OperationResult result)
		{
				_dcLink.EditClearance(result.Clearance);
		}

		private void DeleteClearance(OperationResult result)
		{
				_dcLink.DeleteClearance(result.DeletedClearanceId, result.OrderData);
		}

		private void SetArrangementOrderInformation(OperationResult result)
		{
				_dcLink.SetArrangementOrderInformation(result.OrderData, result.SplitterProductCountModifier);
		}

		private void AddBridges(OperationResult result)
		{
				_dcLink.CreateDCLinkBridgesPack(result.BridgesPackCount);
		}

		private void DeleteBridges(OperationResult _)
		{
				_dcLink.RemoveAllDCLinkBridgesPack();
		}

		private void ResetConfiguration(OperationResult result)
		{
				_dcLink.ResetArrangementConfiguration();
		}

		private void AddCsm(OperationResult result)
		{
				// Passes the temporary id provider along so the DC link can give the new control
				// supply module an id.
				_dcLink.CreateControlSupplyModule(_csmTemporaryIdProvider, result.OrderData);
		}

		private void DeleteCsm(OperationResult result)
		{
				_dcLink.DeleteControlSupplyModule(result.DeletedCsmId, result.OrderData, result.SplitterProductCountModifier);
		}

		public int GetNumberOfCapacitorModules()
		{
				// Counts by enumerating the DC link's capacitor modules; the result is stored in
				// NumberOfCapacitorModules on the matching notification.
				return _dcLink.GetCapacitorModules().Count();
		}

		/// <summary>
		/// Requests the capacitor module with default input. If the service returns no module or no
		/// order number, the call does nothing; otherwise the DC link is set to `value` modules of
		/// that order number.
		/// </summary>
		public void SetNumberOfCapacitorModules(int value)
		{
				var capacitorModuleOrderNumber =
						_getCapacitorModule.RequestSync(new GetCapacitorModuleInput())?.CapacitorModule?.OrderNumber;

				if (capacitorModuleOrderNumber is null)
				{
						return;
				}

				_dcLink.SetCapacitorModules(value, capacitorModuleOrderNumber);
		}
}
