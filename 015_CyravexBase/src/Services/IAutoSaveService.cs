/*
 * Starts and stops auto-saving, lists and removes auto-saved documents, and signals when that list
 * changes.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Base.Services;

public interface IAutoSaveService
{
    event Action? AutoSaveDocumentsChanged;
    IEnumerable<string> GetAutoSaveDocuments();
    void RemoveAutoSaveDocument(params string[] documents);
    void Start();
    void Stop();
}
