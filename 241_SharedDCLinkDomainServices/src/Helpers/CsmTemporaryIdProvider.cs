/*
 * Creates and recognises temporary CSM ids made of a fixed prefix, an underscore and a new GUID.
 */
using System;

namespace Shared.DCLink.DomainServices.Helpers;

public sealed class CsmTemporaryIdProvider : ICsmTemporaryIdProvider
{
    private const string prefix = "csmid";
    private const string separator = "_";

    public string GenerateTemporaryId()
    {
        return prefix + separator + Guid.NewGuid();
    }

    public bool IsTemporaryCsmId(string id)
    {
        if (string.IsNullOrEmpty(id) || string.IsNullOrWhiteSpace(id))
        {
            return false;
        }

        var parts = id.Split(separator);

        // Only the text before the first underscore is checked, so "csmid_x" matches and
        // "csmidx_1" does not.
        return prefix.Equals(parts[0]);
    }
}
