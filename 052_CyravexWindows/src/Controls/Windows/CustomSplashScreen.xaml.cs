/*
 * Shows a borderless, topmost, centered splash window whose image is loaded from a named resource
 * in a given assembly. The constructor checks its arguments, sets the window style, builds the
 * XAML content and then loads the image. The image is looked up first in the assembly's ".g"
 * resources by the name as given, then by a lowercased, escaped id derived from that name as a
 * relative path, and finally by treating the name as an absolute URI. The string and bool
 * dependency properties hold the texts and flags for the window's content.
 */
using System;
using System.CodeDom.Compiler;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Cyravex.Windows.Controls.Windows;

/// <summary>
/// Interaktionslogik für CustomSplashScreen.xaml.
/// </summary>
public partial class CustomSplashScreen : Window
{
    public static readonly DependencyProperty ApplicationNameProperty = DependencyProperty.RegisterAttached("ApplicationName",
        typeof(string),
        typeof(CustomSplashScreen),
        new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty SplashPictureProperty = DependencyProperty.RegisterAttached("SplashPicture",
        typeof(string),
        typeof(CustomSplashScreen),
        new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty StartStepTextProperty = DependencyProperty.RegisterAttached("StartStepText",
        typeof(string),
        typeof(CustomSplashScreen),
        new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty VersionNumberProperty = DependencyProperty.RegisterAttached("VersionNumber",
        typeof(string),
        typeof(CustomSplashScreen),
        new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty CopyrightProperty = DependencyProperty.RegisterAttached("Copyright",
        typeof(string),
        typeof(CustomSplashScreen),
        new PropertyMetadata(null));


    public static readonly DependencyProperty IsEditionProperty = DependencyProperty.RegisterAttached("IsEdition",
        typeof(bool),
        typeof(CustomSplashScreen),
        new PropertyMetadata(false));


    public static readonly DependencyProperty SplashScreenHeaderColorProperty = DependencyProperty.RegisterAttached("SplashScreenHeaderColor",
        typeof(string),
        typeof(CustomSplashScreen),
        new PropertyMetadata(string.Empty));

    public CustomSplashScreen(Assembly resourceAssembly, string resourceName)
    {
        if (string.IsNullOrEmpty(resourceName))
        {
            throw new ArgumentNullException(nameof(resourceName));
        }

        ArgumentNullException.ThrowIfNull(resourceAssembly, nameof(resourceAssembly));

        DefineWindowProperties();

        // InitializeComponent must run before FilterSplashImage, because it creates the
        // SplashImage element that the image is assigned to.
        InitializeComponent();

        FilterSplashImage(resourceAssembly, resourceName);
    }

    public string ApplicationName
    {
        get => (string)GetValue(ApplicationNameProperty);
        set => SetValue(ApplicationNameProperty, value);
    }

    public string Copyright
    {
        get => (string)GetValue(CopyrightProperty);
        set => SetValue(CopyrightProperty, value);
    }

    public bool IsEdition
    {
        get => (bool)GetValue(IsEditionProperty);
        set => SetValue(IsEditionProperty, value);
    }

    public string SplashPicture
    {
        get => (string)GetValue(SplashPictureProperty);
        set => SetValue(SplashPictureProperty, value);
    }

    public string SplashScreenHeaderColor
    {
        get => (string)GetValue(SplashScreenHeaderColorProperty);
        set => SetValue(SplashScreenHeaderColorProperty, value);
    }

    public string StartStepText
    {
        get => (string)GetValue(StartStepTextProperty);
        set => SetValue(StartStepTextProperty, value);
    }

    public string VersionNumber
    {
        get => (string)GetValue(VersionNumberProperty);
        set => SetValue(VersionNumberProperty, value);
    }

    private void DefineWindowProperties()
    {
        // These run before InitializeComponent, so any of these properties set on the window in
        // its XAML replaces the value given here.
        ShowInTaskbar = false;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        ResizeMode = ResizeMode.NoResize;
        WindowStyle = WindowStyle.None;
        Topmost = true;
    }

    private void FilterSplashImage(Assembly resourceAssembly, string resourceName)
    {
        // The base name is the assembly's simple name plus ".g", the resource set in which WPF
        // stores an assembly's compiled resources.
        ResourceManager FilterResourceManager = new ResourceManager(
            new AssemblyName(
                resourceAssembly.FullName
                ).Name
            + ".g",
            resourceAssembly);

        using (UnmanagedMemoryStream resourceStream = GetResourceStream(
             FilterResourceManager,
             resourceName)
            )
        {
            if (resourceStream == null)
            {
                // No stream was found under either name, so the name must be an absolute URI such
                // as a file path; otherwise the Uri constructor throws UriFormatException.
                SplashImage.Source = BitmapFrame.Create(new Uri(resourceName), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
            else
            {
                resourceStream.Seek(0, SeekOrigin.Begin);

                // OnLoad decodes the whole image now, so the stream can be disposed when the using
                // block ends.
                SplashImage.Source = BitmapFrame.Create(resourceStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }

    internal string GetResourceIdFromRelativePath(string relPath)
    {
        Uri baseUri = new Uri("http://foo/");

        // A '#' would otherwise start a URI fragment and be cut from the path. The fixed base only
        // serves to turn relPath into an absolute URI whose path can be taken back out.
        Uri sourceUri = new Uri(baseUri, relPath.Replace("#", "%23"));

        return this.GetResourceIdFromUri(baseUri, sourceUri);
    }

    private string GetResourceIdFromUri(Uri baseUri, Uri sourceUri)
    {
        string resourceId = string.Empty;

        // Only absolute URIs with the same scheme and host share a base path; anything else yields
        // an empty id.
        if (!baseUri.IsAbsoluteUri
           || !sourceUri.IsAbsoluteUri
           || baseUri.Scheme != sourceUri.Scheme
           || baseUri.Host != sourceUri.Host
           )
        {
            return resourceId;
        }

        string basePath = baseUri.GetComponents(UriComponents.Path, UriFormat.UriEscaped);

        string sourcePath = sourceUri.GetComponents(UriComponents.Path, UriFormat.UriEscaped);

        string lowerBasePath = basePath.ToLower(CultureInfo.InvariantCulture);

        string lowerSourcePath = sourcePath.ToLower(CultureInfo.InvariantCulture);


        // Example: relPath "Images/Splash#1.png" ends as "images/splash%231.png". A source path
        // that is not under the base path returns the empty string.
        if (lowerSourcePath.StartsWith(lowerBasePath, StringComparison.OrdinalIgnoreCase))
        {
            resourceId = lowerSourcePath[lowerBasePath.Length..];
        }

        return resourceId;
    }

    private UnmanagedMemoryStream GetResourceStream(ResourceManager resourceManager, string resourceName)
    {
        ArgumentNullException.ThrowIfNull(resourceManager, nameof(resourceManager));

        if (string.IsNullOrEmpty(resourceName))
        {
            throw new ArgumentNullException(nameof(resourceName));
        }

        // The second lookup tries the name in the lowercased, escaped form built by
        // GetResourceIdFromRelativePath; if both lookups miss, null goes back to
        // FilterSplashImage.
        return resourceManager.GetStream(resourceName, CultureInfo.CurrentUICulture)
            ?? resourceManager.GetStream(GetResourceIdFromRelativePath(resourceName), CultureInfo.CurrentUICulture);
    }

    public void Show(bool topMost)
    {
        // Replaces the Topmost value set by DefineWindowProperties before the window appears.
        Topmost = topMost;
        Show();
    }
}
