/*
 * Runs a WPF dialog for editing the list of encode target formats. It loads the list through
 * MainWindow.LoadFormats, binds it to lbFormats, and uses routed commands to add, delete, save and
 * mark a default entry. Edits change the EncodeTargetFormatList instance directly, and nothing
 * reaches settings until OK runs SaveFormats. SaveFormats drops entries lacking a name or
 * extension and writes the rest as XML into Properties.Settings. Closing without a true
 * DialogResult asks the user to confirm first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Media.Animation;
using System.IO;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;

namespace Dravaro.VideoMaster
{
    /// <summary>
    /// Interaction logic for VideoFormatsWindow.xaml
    /// </summary>
    public partial class VideoFormatsWindow : Window
    {
        public static RoutedCommand SaveFormat = new RoutedCommand();
        public static RoutedCommand NewFormat = new RoutedCommand();
        public static RoutedCommand DeleteFormat = new RoutedCommand();
        public static RoutedCommand SetAsDefaultFormat= new RoutedCommand();

        /// <summary>
        /// The list being edited. btnRestoreDefaults_Click replaces it wholesale, so handlers read
        /// it through this field and keep no copies of it.
        /// </summary>
        private EncodeTargetFormatList formats;
        
        public VideoFormatsWindow()
        {
            InitializeComponent();
            this.Closing += new System.ComponentModel.CancelEventHandler(VideoFormatsWindow_Closing);
            this.formats = MainWindow.LoadFormats();
            this.InitializeFormats();
        }

        void VideoFormatsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // DialogResult is null or false on every close except the one from btnOK_Click, so
            // only a confirmed OK skips the prompt.
            if (!DialogResult.HasValue || (DialogResult.HasValue && !DialogResult.Value))
            {
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Are you sure you want to cancel?",
                    "Encode Video Formats", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    // Cancelling the close keeps the window open with the unsaved edits intact.
                    e.Cancel = true;
                }
            }
        }

        private void InitializeFormats()
        {
            this.lbFormats.ItemsSource = this.formats;
            this.lbFormats.SelectedIndex = 0;
        }

        private void gridTargetFormat_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                // Reports each validation error as it is added to the grid; removal of an error
                // shows nothing.
                System.Windows.Forms.MessageBox.Show(e.Error.ErrorContent.ToString());
            }
            else if (e.Action == ValidationErrorEventAction.Removed)
            {
            }
        }

        private void SaveFormatExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the Name binding is flushed explicitly here, pushing the text box value into
            // the selected format.
            BindingExpression exp = txtName.GetBindingExpression(TextBox.TextProperty);
            exp.UpdateSource();
        }

        private void SaveFormatCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Saving stays disabled while any of the three edit boxes holds a validation error.
            if (Validation.GetHasError(txtName) || Validation.GetHasError(txtParameters) || Validation.GetHasError(txtExtension))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        private void SetAsDefaultFormatExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The Any check guards GetDefault, whose First call throws when no format is flagged.
            // Clearing the old flag keeps the new one as the only default set here.
            if (this.formats.Any(f => f.IsDefault))
            {
                EncodeTargetFormat existingDefault = this.formats.GetDefault();
                existingDefault.IsDefault = false;
            }
            // SetAsDefaultFormatCanExecute allows this only when an item is selected and it is not
            // already the default.
            EncodeTargetFormat format = (EncodeTargetFormat)this.lbFormats.SelectedItem;
            format.IsDefault = true;
            // Workaround: changing template selector
            DataTemplateSelector selector = this.lbFormats.ItemTemplateSelector;
            // Setting the selector to null and back makes the ListBox re-apply its item templates,
            // so the "(default)" label moves to the new item.
            this.lbFormats.ItemTemplateSelector = null;
            this.lbFormats.ItemTemplateSelector = selector;
        }

        private void SetAsDefaultFormatCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.lbFormats.SelectedIndex > -1 && !((EncodeTargetFormat)this.lbFormats.SelectedItem).IsDefault)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void NewFormatExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The Guid is kept so the new item can be selected by value right after it is added.
            Guid guid = Guid.NewGuid();
            this.formats.Add(new EncodeTargetFormat()
            {
                ID = guid
            });
            this.lbFormats.SelectedValue = guid;
            this.lbFormats.ScrollIntoView(this.lbFormats.SelectedItem);
        }

        private void NewFormatCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DeleteFormatExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // After removal the selection moves one step back. For example, deleting index 3
            // selects index 2, while deleting index 0 selects whatever is now at index 0.
            int index = this.lbFormats.SelectedIndex;
            if (index > 0)
            {
                index--;
            }
            this.formats.Remove((EncodeTargetFormat)this.lbFormats.SelectedItem);
            this.lbFormats.SelectedIndex = index;
        }

        private void DeleteFormatCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SaveFormats()
        {
            // ToList takes a snapshot, because removing items from the collection while
            // enumerating it directly would throw. Entries with an empty name or extension are
            // discarded without a message.
            List<EncodeTargetFormat> invalidItems = this.formats.Where(c => String.IsNullOrEmpty(c.Name) || String.IsNullOrEmpty(c.Extension)).ToList<EncodeTargetFormat>();
            foreach (EncodeTargetFormat invalidItem in invalidItems)
            {
                this.formats.Remove(invalidItem);
            }
            // If the removals left nothing selected, the selection falls back to the first entry.
            if (this.lbFormats.SelectedIndex == -1)
            {
                this.lbFormats.SelectedIndex = 0;
                this.lbFormats.ScrollIntoView(this.lbFormats.SelectedItem);
            }

            MemoryStream stream = new MemoryStream();
            XmlSerializer serializer;
            using (stream)
            {
                serializer = new XmlSerializer(this.formats.GetType());
                serializer.Serialize(stream, this.formats);
                // Rewinds to the start so the reader returns the whole serialized XML rather than
                // an empty string.
                stream.Seek(0, SeekOrigin.Begin);
                StreamReader sr = new StreamReader(stream);
                Properties.Settings.Default.EncodeTargetFormats = sr.ReadToEnd();
                Properties.Settings.Default.Save();
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Saving happens before DialogResult is set to true, which also lets the Closing
            // handler skip its prompt.
            this.SaveFormats();
            this.DialogResult = true;
        }

        private void btnRestoreDefaults_Click(object sender, RoutedEventArgs e)
        {
            // Edits made to the previous list are discarded, and the defaults are saved to
            // settings only if OK is pressed.
            this.formats = MainWindow.LoadDefaultFormats();
            this.InitializeFormats();
        }

        private void TextBlock_Initialized(object sender, EventArgs e)
        {
        }

        private void TextBlock_TargetUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            TextBlock block = sender as TextBlock;
            // Gets the format bound to this text block from its ContentPresenter. For a default
            // format named MP4, the text becomes "MP4 (default)".
            EncodeTargetFormat target = (EncodeTargetFormat)((ContentPresenter)block.TemplatedParent).Content;
            if (target.IsDefault)
            {
                block.Text = target.Name + " (default)";
            }
        }

        private void Sort()
        {
            this.lbFormats.ItemsSource = this.formats.OrderBy(format => format.Name).ToList<EncodeTargetFormat>();
        }
    }

    public class EncodeTargetFormatList : ObservableCollection<EncodeTargetFormat>
    {
        public EncodeTargetFormat GetDefault()
        {
            // First throws InvalidOperationException when no item has IsDefault set. If several
            // items are flagged, it returns the earliest one.
            return this.Items.Where<EncodeTargetFormat>(f => f.IsDefault).First<EncodeTargetFormat>();
        }
    }
}
