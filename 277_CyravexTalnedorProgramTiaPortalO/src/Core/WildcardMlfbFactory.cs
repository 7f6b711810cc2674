/*
 * Reads wildcard part numbers from one fixed XML file and matches each one against every part
 * number from the product service. It then writes each wildcard with its substitutes to a second
 * fixed XML file. WriteMlfbsToXml is the only entry point.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core.Model;
using System.IO;
using System.Xml.Serialization;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

internal static class WildcardMlfbFactory
{
    private const string From = @"D:\Entwicklung\TiaSelectionTool\TiaSelectionTool\Apps\Program\Program.TiaPortalOpenness\wildcardMlfbs.xml";
    private const string To = @"D:\Entwicklung\TiaSelectionTool\TiaSelectionTool\Apps\Program\Program.TiaPortalOpenness\substitutes.xml";

    private static Wildcards GetModel()
    {
        var xmlSerializer = new XmlSerializer(typeof(Wildcards));
        // FileMode.Open throws if the input file does not exist.
        using var fileStream = new FileStream(From, FileMode.Open);
        return xmlSerializer.Deserialize(fileStream) as Wildcards;
    }

    /// <summary>
    /// This is a lazy iterator, so the input file is read only when TransformToModel starts
    /// enumerating it.
    /// </summary>
    private static IEnumerable<string> GetWildcards()
    {
        var model = GetModel();
        foreach(var mlfb in model.Mlfbs)
        {
            yield return mlfb;
        }
    }

    private static WildcardSubstitutes TransformToModel(List<string> mlfbs, IEnumerable<string> wildcards)
    {
        var newModel = new WildcardSubstitutes();

        foreach (var wildcard in wildcards)
        {
            var possibleMlfb = MlfbHelper.GetPossibleMlfbs(wildcard, mlfbs);
            // Each wildcard gets one entry, even when nothing matches; in that case its substitute
            // list is empty.
            newModel.Mlfbs.Add(new Substitute { Wildcard = wildcard, Substitutes = possibleMlfb.Select(p => p.SubstituteMlfb).ToList() });
        }

        return newModel;
    }

    public static void WriteMlfbsToXml(IProductService productService)
    {
        // No edition filter (026's None), so substitutes come from the whole part number
        // set.
        var mlfbs = productService.GetAllMlfb(EditionsFilterMode.None).ToList();
        var wildcards = GetWildcards();
        var model = TransformToModel(mlfbs, wildcards);

        WriteModel(model);
    }

    private static void WriteModel(WildcardSubstitutes model)
    {
        var xmlSerializer = new XmlSerializer(typeof(WildcardSubstitutes));
        // FileMode.Create overwrites any existing output file.
        using var fileStream = new FileStream(To, FileMode.Create);
        xmlSerializer.Serialize(fileStream, model);
    }
}
