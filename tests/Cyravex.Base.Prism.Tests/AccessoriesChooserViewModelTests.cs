/*
 * Builds an accessories chooser for one article number on mocked services with asynchronous
 * loading off. It checks that the sequence refresh, reset, refresh leaves exactly one accessory
 * group.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

public class AccessoriesChooserViewModelTests
{
    [Fact]
    public void RefreshAfterResetShowsEachAccessoryGroupOnce()
    {
        // The reader is valid, has type "CableSet" and offers exactly one group, so one group is
        // the most the chooser can show.
        var reader = Mock.Of<IAccessoryTypeReader>(r => r.IsValid && r.AccessoriesType == "CableSet" && r.AccessoryGroups == new List<IBusinessObject> { Mock.Of<IBusinessObject>() });
        var accessoryTypes = Mock.Of<IAccessoryTypeService>(s => s.GetAccessoryTypeReader("6ES7511-1AK02-0AB0") == reader);
        var product = new Mock<IProductService>();
        // Every property lookup answers false, whatever the id, owner or flag.
        product.Setup(p => p.GetPropertyValueById(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<bool>())).Returns(ValueWithUnit.Create(false));
        // With LoadAsync false, the groups are filled by the time Refresh returns, so the
        // assertion can follow at once.
        var chooser = new AccessoriesChooserViewModel(["6ES7511-1AK02-0AB0"], new ArticleChooserMetaInfos
        {
            LoadAsync = false, AccessoryTypeService = accessoryTypes, ConfigurationWizardService = Mock.Of<IConfigurationWizardService>(), ProductService = product.Object,
        });

        // The chooser's contract: Reset between two refreshes.
        chooser.Refresh();
        chooser.Reset();
        chooser.Refresh();

        // A second refresh must not add the group again next to the one from the first refresh.
        Assert.Single(chooser.AccessoriesGroups);
    }
}
