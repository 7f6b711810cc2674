/*
 * Wraps a DQ provider record for display and selection, exposing its device id, project path and
 * hub permission. Equality and hashing are based on the wrapped record. Two wrappers count as
 * equal when the record type's default comparer says their records are equal.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Mvvm;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Frontend.ViewModels.SubViewModels
{
    public sealed class DQProviderViewModel : BindableBase, IEquatable<DQProviderViewModel>
    {
        private readonly DQProviderInfo _provider;

        public string Id => _provider.DeviceId;

        public string Name => _provider.ProjectRepresentationPath;

        public bool IsHubAllowed => _provider.IsDQHubAllowed;

        public DQProviderViewModel(DQProviderInfo provider)
        {
            _provider = provider;
        }

        public override bool Equals(object obj)
        {
            // Without an == overload this is a reference check, which is a shortcut for comparing
            // an instance with itself.
            if (this == obj)
            {
                return true;
            }

            return Equals(obj as DQProviderViewModel);
        }

        public bool Equals(DQProviderViewModel other)
        {
            // Uses the record type's default equality comparer, which handles null records.
            return other != null &&
                   EqualityComparer<DQProviderInfo>.Default.Equals(_provider, other._provider);
        }

        public override int GetHashCode()
        {
            // Matches Equals: equal wrapped records give equal hash codes.
            return HashCode.Combine(_provider);
        }
    }
}
