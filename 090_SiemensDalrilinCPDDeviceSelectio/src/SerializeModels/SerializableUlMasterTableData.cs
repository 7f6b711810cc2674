/*
 * Copies the UL data of a selected master-table element onto a feeder object as serialized
 * properties. Serialize first checks that every argument is non-null. It then serializes the
 * element's certificate and SIOS link values and checks the German comment for E-terminal device
 * numbers. It also takes the main-circuit connection type from the short circuit protection MLFB.
 * Finally it writes seven language comments and six certificate and link strings through
 * SetProperty with the graph, and returns true. If any argument is null, it returns false and
 * writes nothing.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;

namespace Siemens.Dalrilin.CPD.DeviceSelection.SerializeModels;

/// <summary>
/// Contains all properties of a <see cref="UlMasterTableElement"></see> that needs to be serialized in a Feeder UL.
/// </summary>
public static class SerializableUlMasterTableData
{
    /// <summary>
    /// Serializes the values from the given <see cref="UlMasterTableElement"/> (and other) params into the <see cref="IFeederUl"/> object.
    /// </summary>
    /// <param name="feederUl"></param>
    /// <param name="ulDeviceSelectorResult"></param>
    /// <param name="el"></param>
    /// <param name="graph"></param>
    /// <returns></returns>
    public static bool Serialize(IFeederUl? feederUl, UlDeviceSelectorResult? ulDeviceSelectorResult, UlMasterTableElement? el, IGraph? graph)
    {
        // A null feeder, result, graph or element ends the call with false before any property is
        // set, so the feeder stays as it was.
        if (feederUl == null) return false;

        if (ulDeviceSelectorResult == null || graph == null || el == null) return false;

        // Each certificate and SIOS link value is turned into a string by the shared serializer
        // before being stored.
        var certificateContactor = Serializer.Instance.Serialize(el.CertificateContactor);
        var certificateSiosContactor = Serializer.Instance.Serialize(el.SiosLinkContactor);
        var certificateBreaker1 = Serializer.Instance.Serialize(el.CertificateBreaker1);
        var siosLinkBreaker1 = Serializer.Instance.Serialize(el.SiosLinkBreaker1);
        var certificateOverloadRelay = Serializer.Instance.Serialize(el.CertificateOverloadRelay);
        var siosLinkOverloadRelay = Serializer.Instance.Serialize(el.SiosLinkOverloadRelay);

        // Only the German comment is scanned. Its result and the connection type together decide
        // whether every language comment is blanked.
        var commentWithETerminal = GetCommentWithETerminal(el.CommentDe);

        // Falls back to the enum's default value when no short circuit protection MLFB was
        // selected.
        var connectionType = default(ConnectionType);
        if (ulDeviceSelectorResult.ShortCircuitProtectionMlfb != null)
        {
            connectionType = ulDeviceSelectorResult.ShortCircuitProtectionMlfb.ConnectionTypeMainCircuit;
        }

        // Comments are written before the certificate and link properties, and both steps use the
        // same feeder and graph.
        SetCommentProperties(feederUl, graph, commentWithETerminal, connectionType
            , el.CommentEn, el.CommentEs, el.CommentDe, el.CommentFr, el.CommentIt, el.CommentRu, el.CommentZh);
        SetProperties(feederUl, graph, certificateContactor, certificateSiosContactor, siosLinkBreaker1
            , certificateBreaker1, certificateOverloadRelay, siosLinkOverloadRelay);
        return true;
    }
    /// <summary>
    /// Checks if the comment contains a 3RT2946 or 3RV2928 The Versions which contain E-Terminals id first used.
    /// </summary>
    /// <param name="commentDe"></param>
    /// <returns></returns>
    private static bool GetCommentWithETerminal(string? commentDe)
    {
        // Matches either device number as a case-insensitive substring, and a null comment gives
        // false. For example, a comment containing "3rv2928" returns true.
        return (commentDe != null && (commentDe.Contains("3RT2946", StringComparison.OrdinalIgnoreCase) || commentDe.Contains("3RV2928", StringComparison.OrdinalIgnoreCase)));
    }
    /// <summary>
    /// Serializes the comment properties of the UL_RT of connection type IEC.
    /// </summary>
    /// <param name="feederUl"></param>
    /// <param name="graph"></param>
    /// <param name="commentWithETerminal"></param>
    /// <param name="connectionType"></param>
    /// <param name="commentEn"></param>
    /// <param name="commentEs"></param>
    /// <param name="commentDe"></param>
    /// <param name="commentFr"></param>
    /// <param name="commentIt"></param>
    /// <param name="commentRu"></param>
    /// <param name="commentZh"></param>
    private static void SetCommentProperties(IFeederUl? feederUl, IGraph? graph, bool commentWithETerminal, ConnectionType connectionType
        , string? commentEn, string? commentEs, string? commentDe, string? commentFr, string? commentIt, string? commentRu, string? commentZh)
    {
        // Blanking happens only for a spring-type terminal combined with an E-terminal comment. In
        // that case all seven languages are stored as empty strings instead of their serialized
        // text. Every other combination serializes the comments as given.
        if (connectionType == ConnectionType.SpringTypeTerminal && commentWithETerminal)
        {
            commentEn = "";
            commentEs = "";
            commentDe = "";
            commentFr = "";
            commentIt = "";
            commentRu = "";
            commentZh = "";
        }
        else
        {
            commentEn = Serializer.Instance.Serialize(commentEn);
            commentEs = Serializer.Instance.Serialize(commentEs);
            commentDe = Serializer.Instance.Serialize(commentDe);
            commentFr = Serializer.Instance.Serialize(commentFr);
            commentIt = Serializer.Instance.Serialize(commentIt);
            commentRu = Serializer.Instance.Serialize(commentRu);
            commentZh = Serializer.Instance.Serialize(commentZh);
        }

        // The null-conditional call skips writing when the feeder is null. The graph is passed
        // with a null-forgiving operator, so a null graph would reach SetProperty unchanged.
        feederUl?.SetProperty(Constants.SerializedCommentEn, commentEn, graph!);
        feederUl?.SetProperty(Constants.SerializedCommentEs, commentEs, graph!);
        feederUl?.SetProperty(Constants.SerializedCommentDe, commentDe, graph!);
        feederUl?.SetProperty(Constants.SerializedCommentFr, commentFr, graph!);
        feederUl?.SetProperty(Constants.SerializedCommentIt, commentIt, graph!);
        feederUl?.SetProperty(Constants.SerializedCommentRu, commentRu, graph!);
        feederUl?.SetProperty(Constants.SerializedCommentZh, commentZh, graph!);
    }
    /// <summary>
    /// Writes the six certificate and SIOS link strings under their keys. All parameters are
    /// strings passed by position, so two swapped arguments at the call site would compile and
    /// store values under the wrong keys.
    /// </summary>
    private static void SetProperties(IFeederUl? feederUl, IGraph? graph, string certificateContactor, string contactorCertificateSios
        , string siosLinkBreaker1, string certificateBreaker1, string certificateOverloadRelay, string siosLinkOverloadRelay)
    {
        feederUl?.SetProperty(Constants.SerializedCertificateContactor, certificateContactor, graph!);
        feederUl?.SetProperty(Constants.SerializedContactorCertificateSios, contactorCertificateSios, graph!);
        feederUl?.SetProperty(Constants.SerializedSiosLinkBreaker1, siosLinkBreaker1, graph!);
        feederUl?.SetProperty(Constants.SerializedCertificateBreaker1, certificateBreaker1, graph!);
        feederUl?.SetProperty(Constants.SerializedCertificateOverloadRelay, certificateOverloadRelay, graph!);
        feederUl?.SetProperty(Constants.SerializedSiosLinkOverloadRelay, siosLinkOverloadRelay, graph!);
    }
}
