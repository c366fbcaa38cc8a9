/*
 * Shows a modal confirmation with one pre-checked check box per item, plus a grayed text-only list
 * of read-only items that cannot be toggled. The OK handler copies the check states into
 * Selections in the same order as the items array and sets DialogResult to true. Cancel sets it to
 * false and leaves Selections null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace VRFSelector.View.Dialog
{
    public partial class WinDataResetConfirm : Window
    {
        /// <summary>
        /// Stays null unless OK is pressed; entry i matches items[i].
        /// </summary>
        public bool[] Selections { get; private set; }
        private readonly List<CheckBox> _checkBoxes = new List<CheckBox>();

        public WinDataResetConfirm(string title, string description, string[] items, string[] readOnlyItems = null)
        {
            InitializeComponent();
            Title = title;
            TxtDescription.Text = description;

            foreach (var item in items)
            {
                var cb = new CheckBox
                {
                    Content = item,
                    IsChecked = true,
                    Margin = new Thickness(0, 4, 0, 4),
                    FontSize = 13
                };
                _checkBoxes.Add(cb);
                CheckPanel.Children.Add(cb);
            }

            // The separator and label become visible only when at least one read-only item exists.
            if (readOnlyItems != null && readOnlyItems.Length > 0)
            {
                ReadonlySeparator.Visibility = Visibility.Visible;
                TxtReadonlyLabel.Visibility = Visibility.Visible;
                foreach (var item in readOnlyItems)
                {
                    var tb = new TextBlock
                    {
                        Text = "□  " + item,
                        Margin = new Thickness(0, 4, 0, 4),
                        FontSize = 13,
                        Foreground = System.Windows.Media.Brushes.Gray
                    };
                    ReadonlyPanel.Children.Add(tb);
                }
            }

            // Auto-size height based on content
            int itemCount = items.Length + (readOnlyItems != null ? readOnlyItems.Length : 0);
            // Each row adds 28 to a base of 220; for example, 3 items plus 2 read-only gives 220 +
            // 5 * 28 = 360.
            Height = 220 + itemCount * 28;
        }

        /// <summary>
        /// Only the editable check boxes change; read-only rows are plain text.
        /// </summary>
        private void BtnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (var cb in _checkBoxes)
                cb.IsChecked = true;
        }

        private void BtnSelectNone_Click(object sender, RoutedEventArgs e)
        {
            foreach (var cb in _checkBoxes)
                cb.IsChecked = false;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            Selections = new bool[_checkBoxes.Count];
            for (int i = 0; i < _checkBoxes.Count; i++)
                Selections[i] = _checkBoxes[i].IsChecked == true;
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
