/*
 * Checks that connection validation results still work when read back from serialized data that
 * lacks one entry. ReadBackWithout writes a value through GetObjectData and copies every entry
 * except the named one into a new SerializationInfo. It then constructs the type from that info,
 * the way older stored data is read. The test sums and clones the rebuilt objects.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Xunit;

namespace Shared.DomainModel.Tests;

public class ConnectionValidationResultTests
{
    /// <summary>Writes the value and reads it back through its serialization constructor, as data
    /// stored before the entry <paramref name="missingEntry"/> existed.</summary>
    private static T ReadBackWithout<T>(T value, string missingEntry) where T : ISerializable
    {
        // Both infos need a converter to read their entries back; FormatterConverter is the
        // standard one.
        var written = new SerializationInfo(typeof(T), new FormatterConverter());
        value.GetObjectData(written, default);
        var older = new SerializationInfo(typeof(T), new FormatterConverter());
        foreach (SerializationEntry entry in written)
        {
            if (entry.Name != missingEntry)
                older.AddValue(entry.Name, entry.Value, entry.ObjectType);
        }

        // The lookup covers non-public instance constructors only, so the type's
        // (SerializationInfo, StreamingContext) constructor must not be public.
        return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null,
            new object[] { older, default(StreamingContext) }, null);
    }

    [Fact]
    public void Results_stored_before_the_signal_and_safety_encoder_entries_existed_still_sum_and_clone()
    {
        // Each result is read back without one entry, so its constructor must cope with that entry
        // being absent.
        var connection = ReadBackWithout(new ConnectionValidationResult(ValidationResult.Ok), "OverallSignalCheckResult");
        var signal = ReadBackWithout(new OverallSignalConnValidationResult(ValidationResult.Ok), "DmsSafetyEncoderValidationResults");
        var all = ReadBackWithout(new ConnValidationResult4AllConn(new List<ConnValidationResult4OneConn>(), new List<CableConnectionType>(),
            ValidationResult.Ok, ValidationResult.Ok, LoadDistributionType.None, new DmsSafetyEncoderValidationResults(ValidationResult.Ok)),
            "DmsSafetyEncoderValidationResults");

        // Without those entries the sum state stays Ok and every clone still equals its source.
        Assert.Equal(ValidationResult.Ok, connection.GetSumState());
        Assert.Equal(connection, connection.Clone());
        Assert.Equal(ValidationResult.Ok, signal.GetSumState());
        Assert.Equal(signal, signal.Clone());
        Assert.Equal(all, all.Clone());
    }
}
