/*
 * WPF window that shows log text handed to it by its caller through the write-only Log property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dravaro.VideoMaster
{
    /// <summary>
    /// Interaction logic for LogWindow.xaml
    /// </summary>
    public partial class LogWindow : Window
    {
        public LogWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Each assignment replaces the whole text box contents rather than appending to it.
        /// </summary>
        public string Log
        {
            set { this.txtLog.Text = value; }
        }
    }
}
