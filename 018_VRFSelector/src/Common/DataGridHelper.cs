/*
 * Builds WPF DataGrid columns in code, either from DataGridColumnModel descriptors or from
 * property paths for combo box, radio button and image cells. CreateColumns turns each descriptor
 * into a bound text or check box column whose header is the descriptor's localized HeaderStr. The
 * column's Visibility stays bound to the descriptor's IsShow, so changing IsShow later hides or
 * shows the live column. The template-column builders use FrameworkElementFactory to describe one
 * cell element per row, bound by path to properties of each row item. RemoveColumns clears a grid
 * before it is rebuilt.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using VRFSelector.View.ConverterClass;

namespace VRFSelector.Common
{
    public class DataGridHelper
    {
        /// <summary>
        /// 生成指定类型的数据单元格
        /// </summary>
        /// <param name="columnModel">DataGridColumnModel</param>
        /// <returns>DataGridColumn</returns>
        public static DataGridColumn CreateColumn(DataGridColumnModel columnModel)
        {
            // DataGridComboBoxColumn has no case of its own and, like any other value, falls
            // through to a text column.
            DataGridBoundColumn dataColumn;
            switch (columnModel.ColumnType)
            {
                case DataGridColumnEnum.DataGridTextColumn:
                    dataColumn = new DataGridTextColumn();
                    break;
                case DataGridColumnEnum.DataGridCheckBoxColumn:
                    dataColumn = new DataGridCheckBoxColumn();
                    break;
                default:
                    dataColumn = new DataGridTextColumn();
                    break;
            }
            // Binding path and header are read once here; later changes to BindingName or
            // HeaderStr do not reach the created column, unlike IsShow below.
            dataColumn.Binding = new Binding(columnModel.BindingName);
            dataColumn.Header = columnModel.HeaderStr;
            dataColumn.Width = columnModel.Width;
            // The source is the descriptor itself rather than the row's data context, which works
            // because DataGridColumnModel exposes IsShow as a dependency property.
            Binding bindingVisibility = new Binding();
            bindingVisibility.Source = columnModel;
            bindingVisibility.Path = new PropertyPath("IsShow");
            bindingVisibility.Converter = new VRFSelectionCanvas.BoolToVisibilityConverter();
            BindingOperations.SetBinding(dataColumn, DataGridColumn.VisibilityProperty, bindingVisibility);
            return dataColumn;
        }

        /// <summary>
        /// 生成指定类型的下拉单元格
        /// </summary>
        public static DataGridColumn CreateComboxColumn( string itemSourse,string selectValue,string header,string displayPath="")
        {
            DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
            templateColumn.CellTemplate = new DataTemplate();

            //ComboBox
            FrameworkElementFactory factoryCombox = new FrameworkElementFactory(typeof(ComboBox));
            factoryCombox.SetValue(ComboBox.ItemsSourceProperty, new Binding(itemSourse));
            Binding factoryComboxBinding = new Binding();
            factoryComboxBinding.Path = new PropertyPath(selectValue);
            // TwoWay with PropertyChanged writes the selection back to the row item as soon as it
            // changes, not when the cell loses focus.
            factoryComboxBinding.Mode = BindingMode.TwoWay;
            factoryComboxBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            factoryCombox.SetValue(ComboBox.SelectedValueProperty, factoryComboxBinding);
            // Without a display path the combo box shows each item's ToString text.
            if (!string.IsNullOrEmpty(displayPath))
            {
                factoryCombox.SetValue(ItemsControl.DisplayMemberPathProperty, displayPath);
            }
            factoryCombox.SetValue(FrameworkElement.MinWidthProperty, 128.0);
            // Not editable, so only listed items can be chosen; the minimum width of 128
            // device-independent units keeps the box usable when the star-sized column is narrow.
            factoryCombox.SetValue(ComboBox.IsReadOnlyProperty, true);
            factoryCombox.SetValue(ComboBox.IsEditableProperty, false);

            templateColumn.Header = LanguageHelper.GetControlLanguage(header);
            // One star takes the space left after the fixed and auto-sized columns.
            templateColumn.Width = new DataGridLength(1,DataGridLengthUnitType.Star);

            // Assigning the factory as VisualTree makes WPF create a separate ComboBox for each
            // row from this template.
            templateColumn.CellTemplate.VisualTree = factoryCombox;
            return templateColumn;
        }
        /// <summary>
        /// 生成指定类型的单选按钮单元格
        /// </summary>
        public static DataGridColumn CreateCheckbox(string isChecked, string header)
        {
            DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
            templateColumn.CellTemplate = new DataTemplate();

            FrameworkElementFactory factoryRadio = new FrameworkElementFactory(typeof(RadioButton));            
            Binding IsCheckedBinding = new Binding();
            IsCheckedBinding.Path = new PropertyPath(isChecked);
            IsCheckedBinding.Mode = BindingMode.TwoWay;
            IsCheckedBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            factoryRadio.SetBinding(RadioButton.IsCheckedProperty, IsCheckedBinding);

            //controllerGroup
            factoryRadio.SetValue(RadioButton.GroupNameProperty, "group");
            templateColumn.Header = header;
            templateColumn.Width = new DataGridLength(30);
            templateColumn.CellTemplate.VisualTree = factoryRadio;
            return templateColumn;
        }
        /// <summary>
        /// 生成指定类型的图片单元格
        /// </summary>
        public static DataGridColumn CreateImg( string imgPath, string isError)
        {
            DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
            templateColumn.CellTemplate = new DataTemplate();
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(Image));
            factory.SetValue(Image.SourceProperty, PageCommon.LoadImgSourse(imgPath));
            factory.SetValue(FrameworkElement.WidthProperty, 16.0);
            Binding IsErrorBinding = new Binding();
            IsErrorBinding.Path = new PropertyPath(isError);
            IsErrorBinding.Mode = BindingMode.TwoWay;
            IsErrorBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            IsErrorBinding.Converter =new VRFSelectionCanvas.BoolToVisibilityConverter();
            factory.SetBinding(UIElement.VisibilityProperty, IsErrorBinding);
            // A fixed 26-unit column leaves room around the 16-unit image.
            templateColumn.Width = new DataGridLength(26);
            templateColumn.CellTemplate.VisualTree = factory;
            return templateColumn;
        }

        /// <summary>
        /// 手动拖出需要的单元格
        /// </summary>
        /// <param name="listColumn">单元格集合</param>
        /// <param name="dg">DataGrid</param>
        public static void CreateColumns(ObservableCollection<DataGridColumnModel> listColumn, DataGrid dg)
        {
            foreach (DataGridColumnModel columnModel in listColumn)
            {
                var dataGridColumn = CreateColumn(columnModel);
                dg.Columns.Add(dataGridColumn);
            }
        }

        public static void RemoveColumns(DataGrid dg)
        {
            dg.Columns.Clear();
        }
    }

    /// <summary>
    /// 单元格Model
    /// </summary>
    public class DataGridColumnModel : DataGridColumn
    {
        /// <summary>
        /// This constructor leaves IsShow at its registered default of true.
        /// </summary>
        public DataGridColumnModel(DataGridColumnEnum columnType, string headerName, string bindingName)
        {
            ColumnType = columnType;
            HeaderName = headerName;
            BindingName = bindingName;
            Width = DataGridLength.Auto;
        }

        public DataGridColumnModel(DataGridColumnEnum columnType, string headerName, string bindingName, string num, string remark = "")
        {
            ColumnType = columnType;
            HeaderName = headerName;
            BindingName = bindingName;
            RemarkStr = remark;
            // Only the exact string "1" makes the column visible; "0", "true" or null all hide it.
            IsShow = (num == "1") ? true : false;
            Width = DataGridLength.Auto;
        }
        public DataGridColumnModel(DataGridColumnEnum columnType, string headerName, string bindingName, string num, string columnUnit, string remark = "")
        {
            ColumnType = columnType;
            HeaderName = headerName;
            BindingName = bindingName;
            RemarkStr = remark;
            IsShow = (num == "1") ? true : false;
            Width = DataGridLength.Auto;
            ColumnUnit = columnUnit;
        }
        public DataGridColumnEnum ColumnType { get; set; }

        public string ColumnUnit { get; set; }
        public string HeaderName { get; set; }
        public string RemarkStr { get; set; }
        /// <summary>
        /// Appends the unit in parentheses after the localized header when one is set, e.g. key
        /// "Power" with unit "kW" gives the translated text followed by "(kW)".
        /// </summary>
        public string HeaderStr
        {
            get
            {
                if (string.IsNullOrEmpty(ColumnUnit))
                {
                    return LanguageHelper.GetControlLanguage(HeaderName);
                }
                else
                {
                    return LanguageHelper.GetControlLanguage(HeaderName) + "(" + ColumnUnit + ")";
                }
            }
        }
        public string BindingName { get; set; }
        /// <summary>
        /// The getter returns localized text while the setter stores the raw key, so reading back a
        /// value just set may give different text.
        /// </summary>
        public string Remark
        {
            get { return LanguageHelper.GetControlLanguage(RemarkStr); }
            set { RemarkStr = value; }
        }

        public bool IsShow
        {
            get { return (bool)GetValue(IsShowProperty); }
            set { SetValue(IsShowProperty, value); }
        }

        /// <summary>
        /// Registered with default true; as a dependency property it lets CreateColumn's visibility
        /// binding react to later changes.
        /// </summary>
        public static readonly DependencyProperty IsShowProperty =
            DependencyProperty.Register("IsShow", typeof(bool), typeof(DataGridColumnModel), new PropertyMetadata(true));


        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return null;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return null;
        }
    }

    /// <summary>
    /// 单元格类型
    /// </summary>
    public enum DataGridColumnEnum
    {
        DataGridTextColumn,
        DataGridComboBoxColumn,
        DataGridCheckBoxColumn
    }
}
