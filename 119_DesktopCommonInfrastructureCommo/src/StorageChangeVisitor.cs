/*
 * Turns the boolean properties of a validation flags object into persistent storage changes for
 * one device. Visit reflects over every public property of the flags' runtime type and checks its
 * name against the storage name provider. It then appends a set-to-true or remove change keyed by
 * the property name. Changes accumulate across calls and are read back through StorageChanges.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Desktop.Common.Infrastructure.Commons;

/// <summary>
/// The concrete visitor for the <see cref="ValidationFlagsBase"/>
/// </summary>
/// <seealso cref="IStorageChangeVisitor" />
public class StorageChangeVisitor : IStorageChangeVisitor
{
    private readonly IReadOnlyAccessor _device;
    private readonly IValidationFlagsStorageNameProvider _storageNameProvider;
    private readonly List<PersistentStorageChange> _storageChanges;

    public IReadOnlyList<PersistentStorageChange> StorageChanges => _storageChanges;

    /// <summary>
    /// Initializes a new instance of the <see cref="StorageChangeVisitor"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="storageNameProvider">Provides the names for the validation flags to be used in the storage.</param>
    public StorageChangeVisitor(IReadOnlyAccessor device, IValidationFlagsStorageNameProvider storageNameProvider)
    {
        _device = device;
        _storageNameProvider = storageNameProvider;
        _storageChanges = [];
    }


    public void Visit(ValidationFlagsBase validationFlags)
    {
        if (validationFlags == null)
        {
            return;
        }

        var properties = validationFlags.GetType().GetProperties();
        foreach (var property in properties)
        {
            // Every property name must appear among the provider's names; a mismatch throws
            // partway through, leaving the changes for earlier properties already in the list.
            if (!_storageNameProvider.GetNames().Any(x => x == property.Name))
            {
                throw new InvalidOperationException("Name has no matching item in the storage name provider");
            }

            // The cast assumes each property is a bool; any other property type fails here.
            var isFlagSet = (bool)property.GetValue(validationFlags)!;
            _storageChanges.Add(ToggleFlag(property.Name, isFlagSet));
        }
    }

    private PersistentStorageChange ToggleFlag(string flagName, bool isFlagSet)
    {
        // A cleared flag is removed from storage instead of being stored as false.
        if (!isFlagSet)
        {
            return PersistentStorageChange.Remove(_device, flagName);
        }

        return PersistentStorageChange.SetValue(_device, flagName, true);
    }
}
