/*
 * Maps one Article to a ManufacturerInfo value object.
 */
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Services;

public interface IManufacturerInfoService
{
    ManufacturerInfo GetManufacturerInfo(Article article);
}
