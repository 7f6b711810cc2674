/*
 * Produces a feeder group's report content: an Sld control, infobox RTF text, a display name, a
 * settings table and info text. Only CreateSld takes the extensible group.
 */
using System;
using System.Windows.Controls;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces
{
    public interface IFeederObjectCreator
    {
        Control CreateSld(IReadOnlyExtensibleGroup feederGroup);
        String CreateInfoboxRtf(IReadOnlyGroup feederGroup);
        string GetDisplayName(IReadOnlyGroup feederGroup);
        TableReportingObject CreateSettingsTable(IReadOnlyGroup feederGroup);
        string CreateInfoText(IReadOnlyGroup feederGroup);
    }
}
