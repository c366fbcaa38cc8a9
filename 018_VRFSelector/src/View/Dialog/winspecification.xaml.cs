/*
 * Builds a fixed specification comparison table: a GridView with one column per header entry, each
 * column bound by index into a string array row, and five hard-coded rows as items. All three
 * constructors build the same table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinSpecification.xaml 的交互逻辑
    /// </summary>
    public partial class WinSpecification : BaseWindow
    {
        public WinSpecification(List<VRFSelector.Model.BaseIndoor> currentItems)
        {
            InitializeComponent();
            InitSpecificationList();
        }

        public WinSpecification(OutdoorDesign currentOutdoorShow)
        {
            InitializeComponent();
            InitSpecificationList();
        }

        public WinSpecification()
        {
            InitializeComponent();
            InitSpecificationList();
        }

        #region "初始化Specification表格"

        private void InitSpecificationList()
        {
            List<string[]> row = new List<string[]>();
            row.Add(new string[] { "Cooling Capacity", "7.5", "12", "9.5" });
            row.Add(new string[] { "Heating Capacity", "8.5", "13.5", "10.5" });
            row.Add(new string[] { "Air flow volume", "324", "370", "380" });
            row.Add(new string[] { "Sound Pressure Level", "35", "44", "36" });
            row.Add(new string[] { "Rated Voltage", "208/230", "208/230", "208/230" });

            string[] header = new string[] { "Model", "VALVAFEN-ND07PHS/B-T(U)", "VALVAFEN-N12G/A3A-D(U)", "VALVAFEN-ND09ZD/A-T(U)" };
            GridView dgvShowHeadStyle = new GridView();
            for (int i = 0; i < header.Count(); i++)
            {
                GridViewColumn gvc = new GridViewColumn();
                gvc.Header = header[i];
                // Splits the list's width equally among the four columns; a width of 600 gives 150
                // each. If Width is unset it is NaN, so each column is NaN and auto-sizes.
                gvc.Width = dtgShow.Width / header.Count();
                // The index binding reads position i of each string[] row, so column 0 shows the
                // row label and columns 1 to 3 show the values for the three models in header
                // order.
                gvc.DisplayMemberBinding = new Binding(string.Format("[{0}]", i));
                dgvShowHeadStyle.Columns.Add(gvc);
            }
            dtgShow.View = dgvShowHeadStyle;
            dtgShow.ItemsSource = row;
        }

        #endregion
    }
}
