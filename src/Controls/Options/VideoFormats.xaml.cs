using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Navigation;

namespace Dravaro.VideoMaster.Controls.Options
{
	public partial class VideoFormats : UserControl
	{
		#region Fields

		// Delegated commands
		public static RoutedCommand SaveFormat = new RoutedCommand();
		public static RoutedCommand NewFormat = new RoutedCommand();
		public static RoutedCommand DeleteFormat = new RoutedCommand();
		public static RoutedCommand SetAsDefaultFormat = new RoutedCommand();

		/// <summary>
		/// Bound as the list box's items source. Restoring defaults replaces the instance, so the
		/// list box source is set again each time.
		/// </summary>
		private EncodeTargetFormatList formats;

		#endregion

		#region Constructors

		public VideoFormats()
		{
			// Skip initialize if designing in Blend/VS
			if (DesignerProperties.GetIsInDesignMode(this) == true)
				return;

			InitializeComponent();

			InitializeFormats(false);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Load formats
		/// </summary>
		private void InitializeFormats(bool isReset)
		{
			// Restore default formats
			if (isReset == true)
			{
				formats = MainWindow.LoadDefaultFormats();
			}
			else
			{
				formats = MainWindow.LoadFormats();
			}

			lbFormats.ItemsSource = formats;

			// The detail grid takes the selected item as its data context, so this selection also
			// fills the edit fields.
			lbFormats.SelectedIndex = 0;
			lbFormats.ScrollIntoView(lbFormats.SelectedItem);
		}
		
		/// <summary>
		/// Form validation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridTargetFormat_Error(object sender, ValidationErrorEventArgs e)
		{
			// If the target format isn't valid, notify user
			if (e.Action == ValidationErrorEventAction.Added)
			{
				// Shown once when an error is added. Removals are ignored, so the message does not
				// repeat while the error stays.
				System.Windows.Forms.MessageBox.Show(e.Error.ErrorContent.ToString());
			}
		}
		#endregion

		#region Commands

		#region Save format

		/// <summary>
		/// Executed
		/// </summary>
		private void SaveFormatExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Only the Name binding is pushed here. Parameters and Extension use the TextBox
			// default and update their source on losing focus.
			BindingExpression be = txtName.GetBindingExpression(TextBox.TextProperty);
			be.UpdateSource();
		}

		/// <summary>
		/// Can execute
		/// </summary>
		private void SaveFormatCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (Validation.GetHasError(txtName) || Validation.GetHasError(txtParameters) || Validation.GetHasError(txtExtension))
				e.CanExecute = false;
			else
				e.CanExecute = true;
			
		}

		#endregion

		#region Set as default format

		/// <summary>
		/// Executed
		/// </summary>
		private void SetAsDefaultFormatExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Clear the current default before marking the selection, so that only one format is
			// flagged.
			// A list saved by VideoFormatsWindow after deleting its default has none to clear.
			if (formats.Any(f => f.IsDefault))
			{
				var oFormat = formats.GetDefault();
				oFormat.IsDefault = false;
			}

			var oSelectedFormat = (EncodeTargetFormat)lbFormats.SelectedItem;
			oSelectedFormat.IsDefault = true;

			RefreshFormatsListBox();
		}

		/// <summary>
		/// Refresh for new is default style bold
		/// </summary>
		private void RefreshFormatsListBox()
		{
			// Setting the same selector again does nothing. Clearing it first makes the list box
			// rebuild its items and restyle the new default.
			var selector = lbFormats.ItemTemplateSelector;
			lbFormats.ItemTemplateSelector = null;
			lbFormats.ItemTemplateSelector = selector;
		}

		/// <summary>
		/// Can execute
		/// </summary>
		private void SetAsDefaultFormatCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// only allow setting if a format is selected and it's not set to default
			if (lbFormats.SelectedIndex > -1 && ((EncodeTargetFormat)lbFormats.SelectedItem).IsDefault == false)
				e.CanExecute = true;
			else
				e.CanExecute = false;
		}

		#endregion

		#region New Format

		/// <summary>
		/// Executed
		/// </summary>
		private void NewFormatExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var guid = Guid.NewGuid();
			// The fresh Guid lets the item be selected by ID below. Extension stays empty, so
			// SaveFormats drops the format unless one is entered.
			formats.Add(new EncodeTargetFormat() {ID = guid, Parameters = "-qscale 1", Name = GetNewFormatName()});

			// The first format in an empty list becomes the default.
			if (formats.Count == 1)
				formats[0].IsDefault = true;

			lbFormats.SelectedValue = guid;
			lbFormats.ScrollIntoView(lbFormats.SelectedItem);
		}

		/// <summary>
		/// Get the new format name
		/// </summary>
		private string GetNewFormatName()
		{
			int tryCount = 1;
			// Only names starting with "New Format " count, and the highest numeric suffix wins.
			// "New Format 2" and "New Format 5" give "New Format 6". With no match the result is
			// "New Format 1".
			var items = formats.Where(f => f.Name.IndexOf("New Format ") == 0).OrderByDescending(f => f.Name).ToList();
			
			if (items.Count > 0)
			{
				foreach (var item in items)
				{
					string[] args = item.Name.Split(' ');

					if (args.Length == 3)
					{
						int number = 0;

						if (int.TryParse(args[2], out number))
						{
							if (number > tryCount)
								tryCount = number;
						}
					}
				}

				// This runs whenever any name matched. A lone "New Format x" still yields "New
				// Format 2".
				tryCount++;
			}

			return string.Format("New Format {0}", tryCount);
		}

		/// <summary>
		/// Can execute
		/// </summary>
		private void NewFormatCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		#endregion

		#region Delete format

		/// <summary>
		/// Executed
		/// </summary>
		private void DeleteFormatExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Select the previous item afterwards. If the first item is deleted, index 0 now holds
			// the next one.
			var index = lbFormats.SelectedIndex;
			if (index > 0)
				index--;

			formats.Remove((EncodeTargetFormat) lbFormats.SelectedItem);
			lbFormats.SelectedIndex = index;
			
			// If the deleted format was the default, the first remaining format takes over.
			var defaults = formats.Where(f => f.IsDefault == true).ToList();
			// If there is no default format, set the first item to
			if (defaults.Count == 0 && formats.Count > 0)
				formats[0].IsDefault = true;

			RefreshFormatsListBox();
		}

		/// <summary>
		/// Can execute
		/// </summary>
		private void DeleteFormatCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		#endregion

		#endregion


		#region Save Formats to the Settings

		/// <summary>
		/// Save data binging object list.
		/// </summary>
		public void SaveFormats()
		{
			// Remove ones without name and extension
			var items = formats.Where(c => (string.IsNullOrEmpty(c.Name) == true) || (string.IsNullOrEmpty(c.Extension) == true)).ToList();
			// These are removed from the bound list itself, so they also disappear from the list
			// box.
			foreach (var item in items)
			{
				formats.Remove(item);
			}

			// Convert list to xml
			using (MemoryStream oMemoryStream = new MemoryStream())
			{
				XmlSerializer oSerializer = new XmlSerializer(formats.GetType());
				oSerializer.Serialize(oMemoryStream, formats);

				// Convert xml to string
				oMemoryStream.Seek(0, SeekOrigin.Begin);
				StreamReader sr = new StreamReader(oMemoryStream);
				string xml = sr.ReadToEnd();

				var settings = Dravaro.VideoMaster.Properties.Settings.Default;
				settings.EncodeTargetFormats = xml;
				settings.Save();
			}
		}

		#endregion

		#region Events

		private void btnRestoreDefaults_Click(object sender, RoutedEventArgs e)
		{
			// Reloads the defaults and discards unsaved edits. Settings are unchanged until
			// SaveFormats runs.
			InitializeFormats(true);
		}

		private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			var link = sender as Hyperlink;
			string uri = link.NavigateUri.ToString();
			// Opens the link with the shell's default handler. Marking it handled stops the
			// hyperlink from navigating itself.
			System.Diagnostics.Process.Start(new ProcessStartInfo(uri));
			e.Handled = true;

		}
		#endregion
	}
}
