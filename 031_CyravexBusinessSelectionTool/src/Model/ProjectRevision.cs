/*
 * Plain, settable data describing one project revision, with date, editor, id, notes, status and
 * version; it has no logic.
 */
using System;

namespace Cyravex.Business.SelectionTool.Model
{
    public class ProjectRevision
    {
        public DateTime Date { get; set; }
        public string Editor { get; set; } 
        public string Id { get; set; } 
        public string Notes { get; set; } 
        public string Status { get; set; } 
        public string Version { get; set; }
    }
}
