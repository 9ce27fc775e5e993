using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Language
{
    public static class LanguageManager
    {
        /// <summary>
        /// Shows a language item on an element: its label as Text, Content or Header, its font family
        /// (unless "null") and its size. A null item leaves the element as it is.
        /// </summary>
        public static void SetElementStyle(FrameworkElement element, LabelItem item)
        {
            if (element == null || item == null)
                return;
            if (element is TextBlock)
                ((TextBlock)element).Text = item.Label;
            else if (element is HeaderedItemsControl)
                ((HeaderedItemsControl)element).Header = item.Label;
            else if (element is HeaderedContentControl)
                ((HeaderedContentControl)element).Header = item.Label;
            else if (element is ContentControl)
                ((ContentControl)element).Content = item.Label;
            if (!string.IsNullOrEmpty(item.FontFamily) && item.FontFamily != "null")
                element.SetValue(TextElement.FontFamilyProperty, new FontFamily(item.FontFamily));
            if (item.Size > 0)
                element.SetValue(TextElement.FontSizeProperty, item.Size);
        }
    }
}
