/*
 * Supplies the data for the training popup. The item's text and graphic are copied in, and a
 * description for the current culture is loaded from the product service under a fixed key. A
 * command opens a URL, which is resolved as text under its own key and opened through the
 * commercial service. Constant flags tell the view to show the image and the description, with no
 * accessories and no topic.
 */
using System.Globalization;

using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.DalrirexClassroomTraining.ViewModels;

public class DalrirexClassroomTrainingPopUpViewModel : BasePopupViewModel {
    private const string DalrirexClassroomTraining = "DalrirexClassroomTraining";
    private const string DalrirexClassRoomUrl = "DalrirexClassroomUrl";

    private readonly ICommercialService _commercialService;
    private readonly ITextAppComponent _textAppComponent;
    private string _text;
    private CatalogItemImage _graphic;
    private string _description;

    public DalrirexClassroomTrainingPopUpViewModel(ICatalogItem catalogItem, IProductService productService,
                                                  ICommercialService commercialService, ITextAppComponent textAppComponent) {
        _commercialService = commercialService;
        _textAppComponent = textAppComponent;
        Text = catalogItem.Text;
        Graphic = catalogItem.Graphic;
        // Read once at construction with the culture current at that moment, so a later culture
        // switch does not refresh the description.
        Description = productService.GetDescription(DalrirexClassroomTraining, CultureInfo.CurrentCulture);
        SearchTraining = new DelegateCommand(OnSearchTraining);
    }
    private void OnSearchTraining() {
        // The URL text and the culture are looked up on every execution, not at construction, so a
        // click uses the values current at that time.
        _commercialService.OpenAdditionalInfoUrl(_textAppComponent.GetText(DalrirexClassRoomUrl), CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// These four values are fixed and never raise change notifications.
    /// </summary>
    public bool ShowImage => true;
    public bool ShowDescription => true;
    public string Accessories => "";
    public bool HasTopic => false;

    public string Text {
        get => _text;
        // The setters raise PropertyChanged on every assignment, even when the value is the same.
        set {
            _text = value;
            RaisePropertyChanged(nameof(Text));
        }
    }

    public string Description {
        get => _description;
        set {
            _description = value;
            RaisePropertyChanged(nameof(Description));
        }
    }

    public CatalogItemImage Graphic {
        get => _graphic;
        set {
            _graphic = value;
            RaisePropertyChanged(nameof(Graphic));
        }
    }

    public DelegateCommand SearchTraining { get; }
}
