/*
 * Describes an IPC type whose IsOk requires every component to accept the order number; an empty
 * component list accepts any number.
 */
using System.Text.Json.Serialization;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific.Controller.S71500
{
    public class Ipc
    {
        public string? DeviceTypeId { get; set; }
        public string? MinRequirementsMlfb { get; set; }

        public IReadOnlyList<IpcComponent> Components { get; set; } = null!;

        public bool IsOk(string mlfb)
        {
            return Components.All(c => c.IsOk(mlfb));
        }
    }
}
