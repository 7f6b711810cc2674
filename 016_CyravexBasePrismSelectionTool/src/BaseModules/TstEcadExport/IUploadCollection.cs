/*
 * A set of uploads with aggregate Running and Progress values and an ItemChange event that uses
 * the same args type as IUpload.Change.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public interface IUploadCollection : ICollection<IUpload>
    {
        event EventHandler<UploadChangedEventArgs> ItemChange;

        bool Running { get; }
        double Progress { get; }

    }
}
