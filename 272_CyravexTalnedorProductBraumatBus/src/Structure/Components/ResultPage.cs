// The configurator's last page (missing from the first commit), written from PageFactory and the result texts in
// BraumatProgramTexts.Configure.ResultPage: it shows the articles of the configuration and has no options to set.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
    public class ResultPage : Page
    {
        private readonly ILocalizationService _localizationService;

        public ResultPage(ILocalizationService localizationService)
        {
            _localizationService = localizationService;
        }

        public override Guid Id { get; } = Guid.Parse("5F3C2A71-2E0B-4D8C-8F64-0C1B7A9E4D23");
        public override string Description => _localizationService.GetProgramText(BraumatProgramTexts.Configure.ResultPage.Description).Text;
        public override string Header => _localizationService.GetProgramText(BraumatProgramTexts.Configure.ResultPage.Header).Text;
        public override string Title => _localizationService.GetProgramText(BraumatProgramTexts.Configure.ResultPage.Title).Text;

        public override IEnumerable<Option> GetComponents(BraumatModel model) => Enumerable.Empty<Option>();
    }
}
