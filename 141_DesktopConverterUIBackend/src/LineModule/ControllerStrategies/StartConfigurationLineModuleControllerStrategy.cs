/*
 * Drives the start of a configuration for one line module: the input pairs a start-config builder
 * for that module with the order number last given to RaiseStartConfiguration and the culture
 * passed in. RaiseStartConfiguration stores the number and raises InputChanged, after which
 * GetInputData builds the input from it. Setting the service state or result raises StateChanged
 * or ResultChanged.
 */
using System;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies
{
   public class StartConfigurationLineModuleControllerStrategy : IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
   {
      public event EventHandler? StateChanged;
      public event EventHandler? ResultChanged;
      public event EventHandler? InputChanged;

      private readonly ILineModule _lineModule;
      private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
      private readonly CultureInfo _culture;
      private StartConfigurationResult? _result;
      private SearchServiceState _state;
      /// <summary>
      /// Null until RaiseStartConfiguration is called, so earlier input is built without an order
      /// number.
      /// </summary>
      private string? _orderNumber;

      public SearchServiceState ServiceState
      {
         get => _state;
         private set
         {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
         }
      }

      public StartConfigurationResult? Result
      {
         get => _result;
         private set
         {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
         }
      }

      public StartConfigurationLineModuleControllerStrategy(ILineModule lineModule,
                                                            ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, 
                                                            CultureInfo culture)
      {
         _lineModule = lineModule;
         _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
         _culture = culture;
      }
      
      /// <summary>
      /// Nothing is subscribed; input changes only come from RaiseStartConfiguration.
      /// </summary>
      public void RegisterForEvents()
      {
      }

      public void UnregisterFromEvents()
      {
      }

      public StartConfigurationInput? GetInputData()
      {
         // The builder is rebuilt on every call, from the current order number and the fixed
         // culture.
         var configInputBuilder = _lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder4StartConfig(_lineModule.Id,
                                                                                                             null, _orderNumber, _culture);

         return new StartConfigurationInput(configInputBuilder, ConfigurationUseCase.Other);
      }

      /// <summary>
      /// Valid whenever a line module was passed in; the order number is not checked.
      /// </summary>
      public ValidationState GetStateOfInputs()
      {
         if (_lineModule != null)
         {
            return ValidationState.Valid;
         }

         return ValidationState.NotValid;
      }

      public void SetSearchServiceState(SearchServiceState state)
      {
         ServiceState = state;
      }

      /// <summary>
      /// Progress reports are discarded; only state and result are kept and announced.
      /// </summary>
      public void SetSearchServiceProgress(int progress)
      {
         
      }

      public void SetSearchServiceResult(StartConfigurationResult result)
      {
         Result = result;
      }

      public void RaiseStartConfiguration(string orderNumber)
      {
         // Stored before the event is raised, so a handler that calls GetInputData already sees
         // the new number.
         _orderNumber = orderNumber;
         InputChanged?.Invoke(this, EventArgs.Empty);
      }
   }
}
