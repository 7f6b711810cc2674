/*
 * Data contract for a drive train registration reply, carrying the drive train Mlfb, the list and
 * customer prices, the price group and description texts per language.
 */
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Services;

[DataContract]
public class DriveTrainRegisterResponse
{
    [DataMember(Name = "DriveTrainMlfb")]
    public string DriveTrainMlfb { get; set; }

    [DataMember(Name = "ListPrice")]
    public decimal ListPrice { get; set; }

    [DataMember(Name = "CustomerPrice")]
    public decimal CustomerPrice { get; set; }

    [DataMember(Name = "PriceGroup")]
    public string PriceGroup { get; set; }

    [DataMember(Name = "DescriptionTexts")]
    public List<DriveTrainDescriptionText> DescriptionTexts { get; set; }
}
