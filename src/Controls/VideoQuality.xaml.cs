/*
 * Keeps a command-line option string and a quality slider in step inside a WPF user control.
 * Options is a two-way dependency property; when a binding changes it, the change callback
 * re-enters the Options setter, which reads the number after "-qscale" and moves srQuality to it.
 * When the user moves the slider, the handler rewrites or appends "-qscale N" in the string and
 * assigns it back to Options. The shared IsInsideOptionsChange flag keeps these two paths from
 * feeding each other and holds back PropertyChanged for values that arrived through the property
 * system.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Dravaro.VideoMaster.Controls
{
    /// <summary>
    /// Interaction logic for VideoQuality.xaml
    /// </summary>
    public partial class VideoQuality : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Registered in the static constructor with an empty default, two-way binding by default,
        /// animation prohibited and source updates on every change.
        /// </summary>
        public static DependencyProperty OptionsProperty;
        /// <summary>
        /// Holds the raw value last passed to the setter; the qscale lookup reads this field, not
        /// the coerced property value.
        /// </summary>
        private string options;
        private bool isInsideOptionsChange;

        static VideoQuality()
        {
            OptionsProperty = DependencyProperty.Register(
                "Options", typeof(string), typeof(VideoQuality),
                new FrameworkPropertyMetadata(
                   string.Empty,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                   new PropertyChangedCallback(OnOptionsPropertyChanged),
                   new CoerceValueCallback(CoerceOptions),
                   true,
                   UpdateSourceTrigger.PropertyChanged)
                   );
        }

        /// <summary>
        /// For a binding-driven change this sets the flag and calls the setter, whose own SetValue
        /// repeats the same value and so does not call back; the setter then moves the slider
        /// without raising PropertyChanged.
        /// </summary>
        private static void OnOptionsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            VideoQuality videoQuality = (VideoQuality)d;

            if (!videoQuality.IsInsideOptionsChange)
            {

                videoQuality.IsInsideOptionsChange = true;
                videoQuality.Options = e.NewValue.ToString();

            }

            // Cleared outside the if, so when the setter was called from code and its SetValue
            // landed here, the flag is already false again by the time that outer setter checks
            // whether to raise PropertyChanged.
            videoQuality.IsInsideOptionsChange = false;

        }

        /// <summary>
        /// Null becomes an empty string, so the ToString call in the callback and the string code
        /// after it always get a string.
        /// </summary>
        private static object CoerceOptions(DependencyObject d, object value)
        {

            if (value == null)
            {
                return string.Empty;
            }
            else
                return value;

        }


        /// <summary>
        /// Initializes a new instance of <see cref="VideoQuality"/>.
        /// </summary>
        public VideoQuality()
        {
            // In design mode InitializeComponent is skipped, so named elements such as srQuality
            // are not connected there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                InitializeComponent();
            }
        }

        public string Options
        {
            get
            {
                return (string)GetValue(OptionsProperty);
            }
            set
            {
                options = value;
                SetValue(OptionsProperty, value);

                // A missing "-qscale", or one without digits, gives null and the slider falls back
                // to 1; "-r 25 -qscale 4" moves it to 4.
                double? qscale = GetQscaleValue(options);
                if (!qscale.HasValue) qscale = 1;
                srQuality.Value = qscale.Value;

                // Only a setter call that did not come through the change callback raises
                // PropertyChanged.
                if (!IsInsideOptionsChange)
                {
                    NotifyPropertyChanged("Options");
                }
                
            }
        }

        /// <summary>
        /// While true, slider moves caused by the setter are ignored and PropertyChanged is held
        /// back.
        /// </summary>
        public bool IsInsideOptionsChange
        {
            get
            {
                return isInsideOptionsChange;
            }
            set
            {
                isInsideOptionsChange = value;
            }
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
        

        /// <summary>
        /// The slider value is truncated to an int, so 4.7 writes "-qscale 4", and the rebuilt
        /// string goes back through the Options setter.
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // Stops the setter's own slider update from rewriting the string again.
            if (isInsideOptionsChange)
                return;

            if (string.IsNullOrEmpty(Options))
                options = string.Empty;
            Options = GetOptions(Options, (int)e.NewValue);

            
        }

        private string GetOptions(string opt, int value) 
        {

            string result;

            if (opt.IndexOf("-qscale", StringComparison.OrdinalIgnoreCase) > -1)
            {
                // Replaces every "-qscale" with its spaces and digits, in any letter case, so
                // "-vcodec x -QSCALE 5" with 3 becomes "-vcodec x -qscale 3".
                result = Regex.Replace(opt, @"-qscale\s*\d*", string.Format("-qscale {0}", value), RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            else
            {
                
                // Without a qscale the option is appended after a space, turning "-r 25" into "-r
                // 25 -qscale 3"; an empty string gets just "-qscale 3".
                if (opt.Length > 0)
                {
                    result = string.Format("{0} -qscale {1}", opt, value);
                }
                else
                {
                    result = string.Format("-qscale {0}", value);
                }
            }

            return result;
        }

        private double? GetQscaleValue(string options) 
        {
            double? result = null;

            // Digits are optional in the pattern, so a bare "-qscale" still matches with an empty
            // group that fails to parse; only the first match is read.
            Regex expr = new Regex(@"-qscale\s*(?<qscale>\d*)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Match m = expr.Match(options);

            if (m.Success)
            {
                double qscaleValue;
                string qscale = m.Groups["qscale"].Value;
                if (double.TryParse(qscale, out qscaleValue))
                {
                    result = qscaleValue;
                }
            }

            return result;

        }

    }
}
