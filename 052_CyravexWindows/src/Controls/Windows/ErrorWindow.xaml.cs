/*
 * Code-behind of an error dialog whose properties read and write the texts of its named controls.
 * The log link opens the file through the shell, and the two buttons end the dialog with
 * DialogResult true for feedback or false for close.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using Cyravex.Logging;

namespace Cyravex.Windows.Controls.Windows;

/// <summary>
/// Interaktionslogik für ErrorWindow.xaml.
/// </summary>
public partial class ErrorWindow
{
    #region Constructors and Destructors

    public ErrorWindow()
    {
        InitializeComponent();
    }

    #endregion



    #region Properties

    public string AttachmentMessage
    {
        get => TxtbAttachmentMessage.Text;
        set => TxtbAttachmentMessage.Text = value;
    }

    public object CloseButtonText
    {
        get => BtnClose.Content;
        set => BtnClose.Content = value;
    }

    public string ErrorMessage
    {
        get => TxtbMessage.Text;
        set => TxtbMessage.Text = value;
    }

    public object FeedbackButtonText
    {
        get => BtnSendFeedback.Content;
        set => BtnSendFeedback.Content = value;
    }

    public string LogFilePath
    {
        get => HyperLinkLogFile.NavigateUri.ToString();
        set
        {
            // The value must be an absolute path or URI, since new Uri throws UriFormatException
            // on a relative one; the same string is appended as the link's visible text.
            HyperLinkLogFile.NavigateUri = new Uri(value);
            HyperLinkLogFile.Inlines.Add(new System.Windows.Documents.Run(value));
        }
    }

    #endregion



    #region Methods

    private void HyperLinkLogFile_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        string uriToLaunch = e.Uri.AbsoluteUri;
        try
        {
            // open specified file in the system's default editor
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            // UseShellExecute lets the operating system open the file with its associated program;
            // a failure is logged rather than thrown, and the event is marked handled either way.
            process.StartInfo = new System.Diagnostics.ProcessStartInfo(uriToLaunch)
            {
                UseShellExecute = true
            };
            process.Start();
        }
        catch (Exception ex)
        {
            GLog.Error(this, ex);
        }
        e.Handled = true;
    }

    private void OnFeedbackButtonClick(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }

    private void OnnCloseButtonClick(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult on a window shown with ShowDialog closes it, so no Close call is
        // needed here.
        DialogResult = false;
    }

    #endregion
}
