// One chosen panel with its accessories (missing from the first commit); Id links it to its article.
using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;

public class Panel
{
    /// <summary>
    /// Stored on the panel article as "ControlPanelItemId", so two panels with the same Mlfb stay apart.
    /// </summary>
    public Guid Id { get; set; }

    public string Mlfb { get; set; }

    public List<string> Accessories { get; set; } = [];
}
