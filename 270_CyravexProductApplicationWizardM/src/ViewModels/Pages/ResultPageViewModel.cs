/*
 * Backs the wizard's result page, which previews the articles the configured plant would need and
 * lets the user create it. Preview and creation both build a fresh PlantCreator from the current
 * wizard model, the resolver and the device's group. The preview therefore reflects the model as
 * it stood at the last Update.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;
using System.Collections.ObjectModel;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Pages;

internal class ResultPageViewModel : PageViewModel
{
    #region private members

    private readonly IReadOnlyDevice _device;
    private readonly ApplicationWizardModel _model;
    private readonly IResolver _resolver;
    private readonly ITranslatorFactory _translator;

    #endregion

    #region constructor

    public ResultPageViewModel(IResolver resolver, IReadOnlyDevice device, ApplicationWizardModel model, ITranslatorFactory translator)
    {
        _resolver = resolver;
        _device = device;
        _model = model;
        _translator = translator;
        CreateResultCommand = new DelegateCommand(CreateResult);
        // The preview is filled once at construction so the page has content before its first
        // Update.
        UpdatePreviewDevices();
    }

    #endregion

    #region public properties

    public ObservableCollection<PreviewArticleViewModel> Articles { get; } = [];
    public DelegateCommand CreateResultCommand { get; }
    public override string Description => "";
    public override string Header => new ProgramText("ApplicationWizard.Result").Text;
    public override PageIcon Icon => PageIcon.Result;
    public override string Title => new ProgramText("ApplicationWizard.Result.Title").Text;
    public ProgramText CreateDeviceButtonText { get; } = new("PlantConfig.CreateDevices");
    public ProgramText ArticleText { get; } = new("ApplicationWizard.Result.Article");
    public ProgramText CountText { get; } = new("ApplicationWizard.Result.Count");
    public ProgramText PriceText { get; } = new("ApplicationWizard.Result.Price");

    #endregion

    #region private methods

    private void CreateResult()
    {
        // A new creator is made per call, so creation uses the model as it stands when the command
        // runs, not as it was at the last preview.
        var creator = new PlantCreator(
            _model,
            _resolver,
            _device.GetGroup());

        creator.Create();
    }

    #endregion

    #region public methods

    public override void Update()
    {
        UpdatePreviewDevices();
    }

    #endregion

    #region private methods

    private void UpdatePreviewDevices()
    {
        var creator = new PlantCreator(_model, _resolver, _device.GetGroup());
        var devices = creator.Preview();
        // Clears before refilling so repeated updates do not pile up rows.
        Articles.Clear();
        foreach (var device in devices)
        {
            // Equal articles on one device are collapsed into one row with their count and ordered
            // by article. For example, articles B, A, B give A with count 1, then B with count 2.
            // The same article on two devices yields two rows.
            var groupByArticle = device.Articles.GroupBy(a=>a).OrderBy(g=>g.Key);
            foreach (var articleGroup in groupByArticle)
            {
                Articles.Add(new PreviewArticleViewModel(
                    articleGroup.Key,
                    articleGroup.Count(),
                    device.Name,
                      _translator));
            }
        }
    }

    #endregion
}
