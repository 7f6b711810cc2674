/*
 * Runs one project export as a user action. It shows a wait cursor, gets the document skeleton
 * from the formatter using the project's name and version, and lets an axis exporter built per
 * axis id write into the returned element. It then restores the cursor and offers a save dialog.
 * The document is written to disk only when the user confirms. Any exception along the way
 * restores the cursor and reports the message in an error box instead of propagating.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Xml;
using System.Windows;
using System.Windows.Input;

namespace Desktop.Project.Infrastructure.ProjectExport
{    
    public class ProjectExporter : IProjectExporter
    {
        private IProject m_project;
        private IProjectExportFormatter m_projectExportFormatter;
        private IAxisExporterFactory m_axisExporterFactory;
        
        public ProjectExporter(
            IProject projectAdapter,
            IProjectExportFormatter formatter,
            IAxisExporterFactory axisExporterFactory)
        {
            m_project = projectAdapter;
            m_projectExportFormatter = formatter;
            m_axisExporterFactory = axisExporterFactory;
        }
        
        public void Export()
        {
            try
            {   
                // set the cursor to "Wait" ;
                if (Application.Current is not null)
                {
                    // Cursor changes go through the application dispatcher, and they are skipped
                    // when no WPF application exists.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                    });
                }

                // The name and version become attributes on the export root. xmlProject is the
                // "dimensioning" element that every axis exporter appends to.
                var xmlProject = m_projectExportFormatter.Export(m_project.GetProjectName(), m_project.GetTstVersion());

                ExportAxes(xmlProject);

                // reset the cursor after the operation is completed
                if (Application.Current is not null)
                {
                    // The cursor is reset before the save dialog opens, so the user does not pick
                    // a file under the wait cursor.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Mouse.OverrideCursor = null; // Reset to default cursor
                    });
                }

                // The project name without its extension is the suggested file name; "Line1.proj"
                // becomes "Line1". The fallback applies only when the name is null.
                string defaultValue = Path.GetFileNameWithoutExtension(m_project.GetProjectName()) ?? "ProjectExport";
                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "*.xml|*.xml";
                saveFileDialog.DefaultExt = "xml";
                saveFileDialog.FileName = defaultValue;
                // Cancelling or closing the dialog discards the built document without saving.
                if (saveFileDialog.ShowDialog() == true == true)
                {
                    xmlProject.OwnerDocument.Save(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the export without saving; the cursor is restored and the user is told.
                if (Application.Current is not null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Mouse.OverrideCursor = null; // Reset to default cursor
                    });
                }
                MessageBox.Show("The project export failed: " + ex.Message, "Export", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ExportAxes(XmlElement xmlProject)
        {
            var axes = m_project.GetAxes();
            foreach (var axis in axes)
            {
                // Axes are exported in the order GetAxes returns them, each through a new exporter
                // from the factory. Any throw aborts the whole export.
                this.m_axisExporterFactory.Create(axis.Id).Export(xmlProject);
            }
        }
    }
}
