using Products = Cyravex.Business.SelectionTool.Model.DeviceTypes.IndustrialControls;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;


namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto;

public class AdjustRackLengthAutoRule : PureBaseDeviceRule
{
    public AdjustRackLengthAutoRule()
    {
        RuleType = RuleTypes.Auto;
    }
    
    /*******************************************************************************************************************
     * Simocode lässt maximal 8 Module zu. Diese dürfen allerdings nicht auf allen Slots parallel gesteckt werden. 
     * Slot 3 schließt slot 6,7 und 8 aus
     * Slot 4 und 5 schließen kein weiteres Modul aus
     * Slot 6 schließt Slot 3,7 und 8 aus
     * Slot 7 schließt Slot 3 und 6 aus
     * Slot 8 schließt Slot 3 und 6 aus
     * Somit hat man eine maximale Anzahl von 7 Modulen oder eine minimale von 5
     * Diese Regel ist dafür verantwortlich je nach Auswahl der Module die Anzahl der Slots (also die Rack Length)
     * richtig zu stellen. Es sind neben der grafischen Anzeige nun auch die nicht benutzbaren Module disabled und
     * auf 0 ProposedOrderQuantity gesetzt.
     ******************************************************************************************************************/
    private const int M2SlotPosition = 3;
    /// <summary>
    /// These constants are slot positions in the rack: M2 is position 3, and positions 6 to 8 are
    /// M5, M6 and M7.
    /// </summary>
    private const int M5SlotPosition = 6;
    private const int M6SlotPosition = 7;
    private const int M7SlotPosition = 8;

    protected override void OnDeviceSelected(Device device)
    {
        // A plugged module whose maximum extension module count is 7 requests the full slot range.
        // A count of 1 requests the reduced range. When both are present, the full range wins.
        var maxSet = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Any(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperties.Keys.MaxSimocodeExtensionModuleCount).AsInt().Equals(7));
        var minSet = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Any(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperties.Keys.MaxSimocodeExtensionModuleCount).AsInt().Equals(1)); 
        
        ToggleSlotVisibility(device, minSet, maxSet);
        UpdateDeviceGraphForOtherRules(device);
    }

    private void ToggleSlotVisibility(Device device, bool minSlotCountRequired, bool maxSlotCountRequired)
    {
        // This assumes the device has a rack; only the first rack is adjusted.
        Rack rack = SolutionGraph.GetRacks(device).FirstOrDefault();
        
        // With neither marker present, slots 3 to 6 are enabled and slots 7 and 8 are disabled.
        if (!minSlotCountRequired && !maxSlotCountRequired)
        {
            var slotsBeforeBreak = rack.GetSlots(SolutionGraph)
                .Where(slot => IsInRange(slot.SlotPositionInRack, M2SlotPosition, M5SlotPosition))
                .ToList();
            ModifySlots(slotsBeforeBreak, true);
            
            var slotsAfterBreak = rack.GetSlots(SolutionGraph)
                .Where(slot => IsInRange(slot.SlotPositionInRack, M6SlotPosition, M7SlotPosition))
                .ToList();
            ModifySlots(slotsAfterBreak, false);
        }
        else
        { 
            // The full range only enables slots 3 to 8 and never disables them, so a slot the user
            // disabled by hand stays disabled.
            if (maxSlotCountRequired)
            {
                // Nur Enable statt toggeln, da der User eventuell manuell einen Slot gedisabled hat.
                var slots = rack.GetSlots(SolutionGraph)
                    .Where(slot => IsInRange(slot.SlotPositionInRack, M2SlotPosition, M7SlotPosition))
                    .ToList();
                ModifySlots(slots, true);
            }
            else
            {
                // Bei einem Toggle muss für Slots die hinter M5 disabled werden, aber der User das manuell gemacht hatte,
                // eine min-max Range verwendet werden, damit diese nach dem Enable wieder korrekt disabled sind.

                // Nur Disable statt Toggle, da der User manuell Slots enablen kann.
                // Der Bereich wird auf minslot bis maxslot gesetzt. Darüber hinaus wird nichts verändert.
                var slots = rack.GetSlots(SolutionGraph)
                    .Where(slot => IsInRange(slot.SlotPositionInRack, M2SlotPosition, M7SlotPosition))
                    .ToList();
                // The reduced range only disables slots 3 to 8 and never enables them.
                ModifySlots(slots, false);
            }
        }
    }

    private bool IsInRange(int slotPositionInRack, int min, int max)
    {
        return min <= slotPositionInRack && slotPositionInRack <= max;
    }
    
    private void ModifySlots(IEnumerable<Slot> slots, bool isVisible)
    {
        foreach (var slot in slots)
        {
            // Slots already in the target state are skipped, so their articles' quantities are
            // left untouched.
            if (slot.Visible == isVisible)
                continue;
            
            slot.Visible = isVisible;
            var pluggedArticle = slot.PluggedArticle(SolutionGraph);
            if (pluggedArticle == null)
                continue;
                
            if (isVisible)
                pluggedArticle.ProposedOrderQuantity = pluggedArticle.ProposedOrderQuantity + 1;
            else
                pluggedArticle.ProposedOrderQuantity = 0;
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        return IterateDevices(d => Products.SimocodeProV.Equals(d.DeviceTypeId));
    }
}
