using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

namespace Cyravex.Base.Services;

/// <summary>
/// Stellt Methoden bereit die auf der globalen Bibliothek ausgeführt werden können
/// </summary>
public interface ILibraryService
{
    /// <summary>Tritt auf wenn sich Daten in der Bibliothek ändern</summary>
    event EventHandler Changed;
    /// <summary>
    /// Legt einen Bibliotheksordner an.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="name"></param>
    void CreateProject(Project target, string name);

    /// <summary>
    /// Fügt einen Graph der globalen Bibliothek hinzu als Kind des Root-Ordners
    /// </summary>
    /// <param name="graph">Graph der zur Bibliothek hinzugefügt werden soll</param>
    void AddSubGraph(IGraph graph);

    /// <summary>
    /// Fügt einen IProcessableGraph dem ausgewählten Knoten der Bibliothek hinzu.
    /// </summary>
    /// <param name="graph">Graph der zur Bibliothek hinzugefügt werden soll.</param>
    /// <param name="target"></param>
    void AddSubGraph(ISolutionGraph graph, Identifiable target);

    /// <summary>
    /// Returns the solution graph that backs the global library.
    /// </summary>
    ISolutionGraph GetLibrarySolutionGraph();

    /// <summary>
    /// Entfernt ein Element aus der Bibliothek.
    /// </summary>
    /// <param name="identifiable">Zu entfernender Knoten.</param>
    void Remove(Identifiable identifiable);

    /// <summary>
    /// Entfernt mehrere Elemente aus der Bibliothek in einer Transaktion.
    /// </summary>
    /// <param name="identifiables">Zu entfernende Knoten.</param>
    void Remove(IEnumerable<Identifiable> identifiables);

    /// <summary>
    /// Benennt ein Element in der Bibliothek um.
    /// </summary>
    /// <param name="identifiable">Zu benennendes Element.</param>
    /// <param name="name">Neuer Name.</param>
    void Rename(Identifiable identifiable, string name);

    /// <summary>
    /// Persists pending library changes; edits made through the other members are not assumed to be
    /// stored before this call.
    /// </summary>
    void SaveChanges();
}
