/*
 * Contract for a controller that exposes a requirements model and raises an event when
 * requirements change.
 */
using System;
using Desktop.Converter.UI.Backend.Common.Models;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Converter.UI.Backend.Common;

public interface IRequirementsController : IController
{
    event EventHandler RequirementsChanged;
    BaseRequirementsModel RequirementsModel { get; }
}
