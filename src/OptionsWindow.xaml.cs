/*
 * Dialog for application settings: the folder buttons write paths straight into Settings.Default,
 * OK lets the formats page save and closes with a true result, and the closing handler then either
 * saves all settings or reloads them to drop the edits.
 */
using System.Windows;
using Dravaro.VideoMaster.Properties;
using System.Collections.Generic;

namespace Dravaro.VideoMaster
{

    /// <summary>
    /// Interaction logic for OptionsWindow.xaml
    /// </summary>
    public partial class OptionsWindow : Window
    {

        public OptionsWindow()
        {
            InitializeComponent();
            this.Closing += new System.ComponentModel.CancelEventHandler(OptionsWindow_Closing);

            // Both combo boxes share this one list of 1 to 10.
            List<int> numberOfSimultaneousTasks = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            cbSimEncodes.ItemsSource = numberOfSimultaneousTasks;
            cbSimDownloads.ItemsSource = numberOfSimultaneousTasks;

            
        }

        void OptionsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any close other than OK, including the title-bar close button, reloads the stored
            // settings, undoing paths picked with the folder buttons.
            if (this.DialogResult.HasValue && this.DialogResult.Value)
            {
                Settings.Default.Save();
            }
            else
            {
                Settings.Default.Reload();
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The formats page keeps its edits in its own list until it saves them.
            this.videoFormats.SaveFormats();
            // Setting DialogResult on a modal window closes it, so SaveFormats must run first;
            // Closing then sees true and saves the settings.
            this.DialogResult = true;
        }

        private void btnDownloadLocation_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.DownloadsPath = GetPath(Settings.Default.DownloadsPath);

        }

        private void btnEncodeLocation_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.EncodesPath = GetPath(Settings.Default.EncodesPath);
        }

        private string GetPath(string startupLocation)
        {

            System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog();
            if (!string.IsNullOrEmpty(startupLocation))
            {
                folder.SelectedPath = startupLocation;
            }

            // Cancelling returns the starting path, so the setting keeps its old value.
            if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return folder.SelectedPath;
            }

            return startupLocation;
        }
    }
}
