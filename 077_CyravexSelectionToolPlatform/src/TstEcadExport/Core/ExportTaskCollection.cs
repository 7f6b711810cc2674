// Written for this build: the export tasks that TstEcadExportService keeps, passing on each task's change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core;

/// <summary>
/// The export tasks in the order added; a task whose id is already held replaces the held one (a reloaded list brings
/// the tasks again). <see cref="ItemChange"/> passes on the change of any held task.
/// </summary>
public class ExportTaskCollection : IQuadatoExportTaskCollection
{
    private readonly List<IQuadatoExportTask> _tasks = new();

    public event EventHandler<QuadatoExportTaskChangedEventArgs> ItemChange;

    public int Count => _tasks.Count;

    public bool IsReadOnly => false;

    public void Add(IQuadatoExportTask item)
    {
        ArgumentNullException.ThrowIfNull(item);
        var index = _tasks.FindIndex(task => task.Id == item.Id);
        if (index >= 0)
        {
            _tasks[index].TaskChanged -= OnTaskChanged;
            _tasks[index] = item;
        }
        else
        {
            _tasks.Add(item);
        }

        item.TaskChanged += OnTaskChanged;
    }

    public void Clear()
    {
        _tasks.ForEach(task => task.TaskChanged -= OnTaskChanged);
        _tasks.Clear();
    }

    public bool Contains(IQuadatoExportTask item) => _tasks.Contains(item);

    public void CopyTo(IQuadatoExportTask[] array, int arrayIndex) => _tasks.CopyTo(array, arrayIndex);

    public bool Remove(IQuadatoExportTask item)
    {
        if (item == null || !_tasks.Remove(item))
        {
            return false;
        }

        item.TaskChanged -= OnTaskChanged;
        return true;
    }

    public IEnumerator<IQuadatoExportTask> GetEnumerator() => _tasks.ToList().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private void OnTaskChanged(object sender, QuadatoExportTaskChangedEventArgs e) => ItemChange?.Invoke(this, e);
}
