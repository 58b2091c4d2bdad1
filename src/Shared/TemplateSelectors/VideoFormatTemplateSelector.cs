/*
 * Picks the item template for a format entry: entries whose IsDefault is true get
 * DefaultVideoFormatTemplate, all others VideoFormatTemplate.
 */
using System.Windows.Controls;
using System.Windows;

namespace Dravaro.VideoMaster.Shared.TemplateSelectors
{
    public class VideoFormatTemplateSelector : DataTemplateSelector
    {
        public DataTemplate VideoFormatTemplate { get; set; }
        public DataTemplate DefaultVideoFormatTemplate { get; set; }

        public override DataTemplate SelectTemplate(
            object item, DependencyObject container)
        {
            // The cast requires every item to be an EncodeTargetFormat.
            EncodeTargetFormat i = (EncodeTargetFormat)item;

            if (i.IsDefault)
                return DefaultVideoFormatTemplate;

            return VideoFormatTemplate;
        }
    }
}
