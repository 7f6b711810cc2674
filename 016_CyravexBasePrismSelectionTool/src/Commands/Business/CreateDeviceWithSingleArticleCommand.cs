/*
 * Creates a device that carries one article, named by ArticleMlfb, and copies the caller's
 * property bags onto the device and onto that article. CheckExecuteParameter requires ArticleMlfb
 * and then defers to the base checks. OnDeviceCreated, given the factory and the already created
 * CreatedDevice, works in this order: it applies DeviceProperties, may rename the device from the
 * article's text, sets device properties from the article, adds the article with its default
 * accessories, and finally applies ArticleProperties to that article.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;
public class CreateDeviceWithSingleArticleCommand : CreateDeviceCommand
{
    /// <summary>
    /// Both bags are created empty on first read through their properties, so callers can add
    /// entries without assigning a dictionary first.
    /// </summary>
    private IDictionary<string, object> _articleProperties;
    private IDictionary<string, object> _deviceProperties;

    /// <summary>
    /// Required: CheckExecuteParameter throws a CommandException when this is null or empty, before
    /// the base checks run.
    /// </summary>
    public string ArticleMlfb { get; set; }

    public IDictionary<string, object> ArticleProperties
    {
        get
        {
            return _articleProperties ??= new Dictionary<string, object>();
        }
    }

    public IDictionary<string, object> DeviceProperties
    {
        get
        {
            return _deviceProperties ??= new Dictionary<string, object>();
        }
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        if (string.IsNullOrEmpty(ArticleMlfb))
        {
            throw new CommandException("ArticleMlfb not set as command property");
        }

        return base.CheckExecuteParameter(parameter);
    }

    protected override void OnDeviceCreated(IDeviceFactory factory)
    {
        // DeviceProperties go onto CreatedDevice before any of the article-driven steps below.
        foreach (var devicePropertyKeyValuePair in DeviceProperties)
        {
            CreatedDevice.AddProperty(devicePropertyKeyValuePair.Key, devicePropertyKeyValuePair.Value);
        }

        // The device is renamed only when the article is outside the "PseudoArticle" group and its
        // "NeedArticleForDeviceCreation" property reads as true; otherwise the name given at
        // creation stays.
        if (!ProductService.IsMemberOfArticleGroup(ArticleMlfb, "PseudoArticle")
            && ProductService.GetArticlePropertyValue(ArticleMlfb, "NeedArticleForDeviceCreation").AsBool())
        {
            string deviceNameMedian = ProductService.GetArticleText(ArticleMlfb, LocaleAppComponent.CurrentCulture, DeviceType);
            // The article's text for the current culture and device type is the name base handed
            // to AdjustDeviceName.
            CreatedDevice.Name = BusinessCommandHelper.AdjustDeviceName(SolutionGraph, Target, deviceNameMedian, "");
        }

        DevicePropertiesHelper.SetDeviceProperties(ArticleMlfb, factory);
        
        // The added article gets its default accessories first, and the ArticleProperties entries
        // are added to it afterwards.
        var addedArticle = factory.AddArticle(ArticleMlfb);
        factory.AddDefaultAccessories(addedArticle);

        foreach (var articlePropertyKeyValuePair in ArticleProperties)
        {
            addedArticle.AddProperty(articlePropertyKeyValuePair.Key, articlePropertyKeyValuePair.Value);
        }
    }
}
