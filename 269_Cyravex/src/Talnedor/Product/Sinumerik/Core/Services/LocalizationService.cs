// The implementation of ILocalizationService (missing from the first commit): program and article texts as the plug-in
// API makes them (the host's texts through its service locator).
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Services
{
    /// <summary>
    /// A text that neither the plug-ins nor the program know reads as its id (ProgramText's fallback).
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        public ArticleText GetArticleText(string mlfb) => new(mlfb);

        public ProgramText GetAssignedMainAxesDescription(int assignedMainAxesCount) =>
            new("Sinumerik.MotionControl.AssignedMainAxes.Description", assignedMainAxesCount);

        public string GetBasicAxisCountText(int basicAxisCount) =>
            new ProgramText("Sinumerik.MotionControl.BasicAxisCount", basicAxisCount).Text;

        public ProgramText GetProgramText(string id) => new(id);

        public ProgramText GetProgramText(string id, ProgramTextEffect effect) => new(id, effect);

        public ProgramText GetProgramText(string id, params object[] args) => new(id, args);

        public ProgramText GetProgramText(string id, ProgramTextEffect effect, params object[] args) => new(id, effect, args);
    }
}
