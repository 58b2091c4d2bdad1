using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using Dravaro.VideoMaster.Core;
using Dravaro.VideoMaster.Properties;

namespace Dravaro.VideoMaster
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Every status error line, shown by the log window.
        /// </summary>
        private StringBuilder log = new StringBuilder();

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The formats saved by the format editors, or the built-in ones while none are saved.
        /// </summary>
        public static EncodeTargetFormatList LoadFormats()
        {
            // An empty or missing setting means no format list has been saved yet.
            string saved = Settings.Default.EncodeTargetFormats;
            if (string.IsNullOrEmpty(saved))
            {
                return LoadDefaultFormats();
            }

            XmlSerializer xml = new XmlSerializer(typeof(EncodeTargetFormatList));
            using (StringReader reader = new StringReader(saved))
            {
                // Deserialize throws if the saved text is not a valid EncodeTargetFormatList
                // document.
                return (EncodeTargetFormatList)xml.Deserialize(reader);
            }
        }

        public static EncodeTargetFormatList LoadDefaultFormats()
        {
            // Only the AVI format is flagged as default, which the list's GetDefault needs. Each
            // call makes new Guids, so IDs differ between calls.
            return new EncodeTargetFormatList()
            {
                new EncodeTargetFormat() { ID = Guid.NewGuid(), Name = "AVI (MPEG-4)", Parameters = "-vcodec mpeg4 -qscale 4 -acodec libmp3lame -ab 128k", Extension = "avi", IsDefault = true },
                new EncodeTargetFormat() { ID = Guid.NewGuid(), Name = "MPEG-2", Parameters = "-vcodec mpeg2video -qscale 4 -acodec mp2 -ab 192k", Extension = "mpg" },
                new EncodeTargetFormat() { ID = Guid.NewGuid(), Name = "Flash Video", Parameters = "-vcodec flv -qscale 6 -acodec libmp3lame -ar 22050 -ab 64k", Extension = "flv" },
                new EncodeTargetFormat() { ID = Guid.NewGuid(), Name = "MP3 (audio only)", Parameters = "-vn -acodec libmp3lame -ab 192k", Extension = "mp3" }
            };
        }

        /// <summary>
        /// Runs a menu action; an error goes to the status line and the log.
        /// </summary>
        private void RunMenuAction(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // The message is "Error Occured: " followed by the innermost exception's message.
                string message = ErrorHelper.GetErrorStatusMessage(ex);
                this.txtStatus.Text = message;
                // The log gathers every error so the log window can show all of them.
                this.log.AppendLine(message);
            }
        }

        private void mnuOptions_Click(object sender, RoutedEventArgs e)
        {
            this.RunMenuAction(() => new OptionsWindow() { Owner = this }.ShowDialog());
        }

        private void mnuVideoFormats_Click(object sender, RoutedEventArgs e)
        {
            this.RunMenuAction(() => new VideoFormatsWindow() { Owner = this }.ShowDialog());
        }

        private void mnuLog_Click(object sender, RoutedEventArgs e)
        {
            // The log window gets a copy of the text when it opens, so later errors do not appear
            // in it.
            this.RunMenuAction(() => new LogWindow() { Owner = this, Log = this.log.ToString() }.Show());
        }

        private void mnuHomePage_Click(object sender, RoutedEventArgs e)
        {
            this.RunMenuAction(() => BrowserHelper.GoToPage("1001"));
        }
    }
}
