// Missing from the first commit: the interface of PromoCodeStorage.
using System;
using System.Collections.Generic;
using Cyravex.SelectionTool.Platform.PromoCodes;

namespace Cyravex.SelectionTool.Platform.Services;

public interface IPromoCodeStorage
{
    IEnumerable<PromoCode> GetAllPromoCodes();

    void CreateOrUpdatePromoCode(PromoCode promoCode);

    void DeletePromoCode(Guid promoCodeId);

    void Refresh();
}
