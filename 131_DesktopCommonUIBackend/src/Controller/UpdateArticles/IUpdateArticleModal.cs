// The update-article dialog that an axis or motor controller opens before a change that alters articles; 101 and 183 implement it, 101 and 181 call it.
using System.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Desktop.Common.UI.Backend.Controller.UpdateArticles;

public interface IUpdateArticleModal
{
    EventHandler ResultChanged { get; set; }

    EventHandler CancelEventHandler { get; set; }

    void Initialize(IAxis axis, CultureInfo cultureInfo, bool withoutCancelButton, bool repairConfig);

    void Deinitialize();

    UpdateArticlesResult Update(IEnumerable<IConfigInputFromController> inputMotor);

    UpdateArticlesResult Update(IEnumerable<IConfigInputFromController> inputMotor, IEnumerable<IConfigInputFromController> inputGearbox);
}
