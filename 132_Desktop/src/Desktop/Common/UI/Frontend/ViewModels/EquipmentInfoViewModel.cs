/*
 * Shows equipment identifier information for one device and refreshes it when the change observer
 * reports a change for that device. The constructor loads the first value. Initialize registers
 * for notifications keyed by the adapter's device id. Notify reloads the value from the adapter,
 * and Deinitialize removes every registration of this instance.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Cyravex.Plugin.UI;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class EquipmentInfoViewModel : BindableBase, IViewModel, IChangeNotifiable
  {
    private readonly IEquipmentInfoProvider _adapter;
    private readonly IChangeObserver _changeObserver;
    private EquipmentIdentifierInfo _info;

    public EquipmentIdentifierInfo Info
    {
      get => _info;
      private set => SetProperty(ref _info, value);
    }
    
    public EquipmentInfoViewModel(IEquipmentInfoProvider adapter, IChangeObserver changeObserver)
    {
      // With a null adapter, Info starts as null and stays null, because Notify reads through the
      // same null-conditional call.
      Info = adapter?.GetEquipmentIdentifierInfo();
      _adapter = adapter;
      _changeObserver = changeObserver;
    }
    
    public void Initialize()
    {
      // A null observer skips registration, and a null adapter registers with a null device id.
      _changeObserver?.Register(this, _adapter?.GetDeviceId(), new HashSet<int>
        {
          10010
        });
    }
    
    public void Deinitialize()
    {
      _changeObserver?.UnRegisterAll(this);
    }

    /// <summary>
    /// Ignores which notifications arrived and always fetches the whole info again; SetProperty
    /// raises a change only when the new value differs.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
      Info = _adapter?.GetEquipmentIdentifierInfo();
    }

    Type IChangeNotifiable.GetType()
    {
      return GetType();
    }
  }
}
