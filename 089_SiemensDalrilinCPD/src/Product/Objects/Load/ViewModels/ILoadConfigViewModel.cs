/*
 * Holds the selected electrical load type and raises LoadTypeChanged.
 * OnElectricalLoadTypeWasChangedExternal receives changes made elsewhere, with the old type, the
 * new type and the graph.
 */
using System;
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels
{
    public interface ILoadConfigViewModel : IDisposable, INotifyPropertyChanged
    {
        CpdElectricalLoadType SelectedLoadType { get; set; }
        event EventHandler<LoadTypeChangedEventArgs> LoadTypeChanged;
        bool IsTechPreview { get; }

        void Update();

        void Initialize();

        void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType,
            CpdElectricalLoadType newLoadType, IGraph graph);
    }
}
