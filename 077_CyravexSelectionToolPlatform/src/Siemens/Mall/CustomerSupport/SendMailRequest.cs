// Written for this build: the body of the cloud's support-mail request (CustomerSupportService posts it as JSON).
namespace Cyravex.SelectionTool.Platform.Siemens.Mall.CustomerSupport
{
    /// <summary>
    /// A support mail: the user's text and the configuration (the solution as project-file XML).
    /// </summary>
    public class SendMailRequest
    {
        public string Content { get; set; }

        public string SolutionGraphAsString { get; set; }
    }
}
