/*
 * Data-contract flags for the optional export columns; in SlotListExporterXlsx each true flag adds
 * both a header and the matching cell in every row.
 */
using System.Runtime.Serialization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;

[DataContract]
public class SlotListVisibilities {
    [DataMember(Name = "showColorLens")]
    public bool ShowColorLens { get; set; }

    [DataMember(Name = "showEquipmentTag")]
    public bool ShowEquipmentTag { get; set; }

    [DataMember(Name = "showLabelText")]
    public bool ShowLabelText { get; set; }

    [DataMember(Name = "showLabelType")]
    public bool ShowLabelType { get; set; }

    [DataMember(Name = "showRackName")]
    public bool ShowRackName { get; set; }
}
