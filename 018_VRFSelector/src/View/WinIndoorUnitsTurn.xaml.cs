/*
 * Lets the user reorder the indoor units of one outdoor system, then hands the new order to the
 * view model. For heat-recovery systems the tree is bound to the view model's treeData, with mode
 * nodes at the top and unit nodes two levels below. Other systems bind the tree to the system's
 * flat IduCollection. The up and down buttons move the selected node one place among its siblings
 * directly in the bound collection. The confirm button reads the final order back from those
 * collections and applies it before closing.
 */
namespace VRFSelector.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using VRFModel.Enum;

    using VRFProject.Wring;

    using VRFSelector.Common;
    using VRFSelector.ViewModel;
    using VRFSelector.ViewModel.Model;
    using VRFSelector.ViewModel.Model.WringModel;

    public partial class WinIndoorUnitsTurn : BaseWindow
    {
        /// <summary>
        /// Holds the system and the heat-recovery tree; only the constructor that takes a system
        /// sets it, and every handler reads it.
        /// </summary>
        private VmIndoorUnitsTurn vmIndoorUnitsTurn;

        public WinIndoorUnitsTurn()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The view model is built from the system before the XAML loads, so the tree source can be
        /// picked from its data right after.
        /// </summary>
        public WinIndoorUnitsTurn(OutdoorSystemWring currentSystem)
        {
            this.vmIndoorUnitsTurn = new VmIndoorUnitsTurn(currentSystem);
            this.InitializeComponent();
            LanguageHelper.GetElement(this);
            if (currentSystem.SystemType == FuncType.HeatRecovery)
            {
                this.TvIduTurn.ItemsSource = this.vmIndoorUnitsTurn.treeData;
            }
            else
            {
                this.TvIduTurn.ItemsSource = this.vmIndoorUnitsTurn.CurrentSystem.IduCollection;
            }
        }

        /// <summary>
        /// Moves the selected node one place up among its siblings; nothing happens when it is
        /// already first or the selection is of another type.
        /// </summary>
        private void ContentUp_Click(object sender, RoutedEventArgs e)
        {
            if (this.vmIndoorUnitsTurn.CurrentSystem.SystemType == FuncType.HeatRecovery)
            {
                if (this.TvIduTurn.SelectedItem is Group modeOrIg)
                {
                    if (modeOrIg.NodesType == NodesType.Mode)
                    {
                        // Mode nodes with different parents share treeData, so the first entry
                        // with the same ParentId is the topmost sibling. Example: siblings at
                        // indexes 2, 3 and 4 with the selection at 3 move it to 2, but a selection
                        // at 2 stays.
                        if (this.vmIndoorUnitsTurn.treeData.First(x => x.ParentId == modeOrIg.ParentId).ID != modeOrIg.ID && this.vmIndoorUnitsTurn.treeData.LongCount(x => x.ParentId == modeOrIg.ParentId) != 1)
                        {
                            var index = this.vmIndoorUnitsTurn.treeData.IndexOf(modeOrIg);
                            this.vmIndoorUnitsTurn.treeData.Move(index, index - 1);
                        }
                    }
                    else if (modeOrIg.NodesType == NodesType.Idu)
                    {
                        // Unit nodes sit in grandchild lists (treeData, then Nodes, then Nodes),
                        // so each list is scanned for one holding a unit with the selected node's
                        // ParentId.
                        for (var i = 0; i < this.vmIndoorUnitsTurn.treeData.Count; i++)
                        {
                            for (var j = 0; j < this.vmIndoorUnitsTurn.treeData[i].Nodes.Count; j++)
                            {
                                if (this.vmIndoorUnitsTurn.treeData[i].Nodes[j].Nodes.Count != 0)
                                {
                                    var indus = this.vmIndoorUnitsTurn.treeData[i].Nodes[j].Nodes;
                                    var indu = indus.FirstOrDefault(x => x.ParentId == modeOrIg.ParentId);
                                    if (indu != null)
                                    {
                                        // If the first matching unit is the selection it is
                                        // already on top; either way the list that owns it has
                                        // been found, so the search ends.
                                        if (indu.ID != modeOrIg.ID)
                                        {
                                            var index = this.vmIndoorUnitsTurn.treeData[i].Nodes[j].Nodes.IndexOf(modeOrIg);
                                            this.vmIndoorUnitsTurn.treeData[i].Nodes[j].Nodes.Move(index, index - 1);
                                        }

                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Flat case: index 0 is the top, and -1 for a unit that is not in the list also
                // fails the index > 0 test.
                if (this.TvIduTurn.SelectedItem is IndoorUnits indoorUnitse)
                {
                    var countIndus = this.vmIndoorUnitsTurn.CurrentSystem.IduCollection.Count;
                    var index = this.vmIndoorUnitsTurn.CurrentSystem.IduCollection.IndexOf(indoorUnitse);
                    if (index > 0 && countIndus != 1)
                    {
                        this.vmIndoorUnitsTurn.CurrentSystem.IduCollection.Move(index, index - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors ContentUp_Click in the other direction, using the last sibling as the boundary,
        /// and returns early when nothing is selected.
        /// </summary>
        private void ContentDown_Click(object sender, RoutedEventArgs e)
        {
            if (this.TvIduTurn.SelectedItem == null)
            {
                return;
            }

            if (this.vmIndoorUnitsTurn.CurrentSystem.SystemType == FuncType.HeatRecovery)
            {
                if (this.TvIduTurn.SelectedItem is Group modeOrIg)
                {
                    if (modeOrIg.NodesType == NodesType.Mode)
                    {
                        if (this.vmIndoorUnitsTurn.treeData.Last(x => x.ParentId == modeOrIg.ParentId).ID != modeOrIg.ID && this.vmIndoorUnitsTurn.treeData.LongCount(x => x.ParentId == modeOrIg.ParentId) != 1)
                        {
                            var index = this.vmIndoorUnitsTurn.treeData.IndexOf(modeOrIg);
                            this.vmIndoorUnitsTurn.treeData.Move(index, index + 1);
                        }
                    }
                    else if (modeOrIg.NodesType == NodesType.Idu)
                    {
                        for (var i = 0; i < this.vmIndoorUnitsTurn.treeData.Count; i++)
                        {
                            for (var j = 0; j < this.vmIndoorUnitsTurn.treeData[i].Nodes.Count; j++)
                            {
                                if (this.vmIndoorUnitsTurn.treeData[i].Nodes[j].Nodes.Count != 0)
                                {
                                    var indus = this.vmIndoorUnitsTurn.treeData[i].Nodes[j].Nodes;
                                    // LastOrDefault finds the bottom sibling; when that is the
                                    // selection it stays put.
                                    var indu = indus.LastOrDefault(x => x.ParentId == modeOrIg.ParentId);
                                    if (indu != null)
                                    {
                                        if (indu.ID != modeOrIg.ID)
                                        {
                                            var index = this.vmIndoorUnitsTurn.treeData[i].Nodes[j].Nodes.IndexOf(modeOrIg);
                                            this.vmIndoorUnitsTurn.treeData[i].Nodes[j].Nodes.Move(index, index + 1);
                                        }

                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (this.TvIduTurn.SelectedItem is IndoorUnits indoorUnitse)
                {
                    var countIndus = this.vmIndoorUnitsTurn.CurrentSystem.IduCollection.Count;
                    var index = this.vmIndoorUnitsTurn.CurrentSystem.IduCollection.IndexOf(indoorUnitse);
                    // The last unit stays in place: with 3 units, index 2 is not moved and index 1
                    // moves to 2.
                    if (index != countIndus - 1 && countIndus != 1)
                    {
                        this.vmIndoorUnitsTurn.CurrentSystem.IduCollection.Move(index, index + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the order shown in the tree, then closes the window.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.vmIndoorUnitsTurn.CurrentSystem.SystemType == FuncType.HeatRecovery)
            {
                // With generator units or a hot-water outdoor type, only the mode converters are
                // reordered. ducDatas is walked in tree order, and the converter whose M_Guid
                // matches each _guid is added, so converters without a matching entry are not in
                // the new list.
                if (this.vmIndoorUnitsTurn.CurrentSystem.GeneratorUnistCollection.Count > 0 || this.vmIndoorUnitsTurn.projectSystem.m_ODUInfo.m_ODUType.m_IsHotWater)
                {
                    var ducDatas = this.vmIndoorUnitsTurn.getModelTreeData(this.vmIndoorUnitsTurn.treeData);
                    var list = new List<ModeConverter>();
                    for (var i = 0; i < ducDatas.Count; i++)
                    {
                        for (var j = 0; j < this.vmIndoorUnitsTurn.CurrentSystem.ModeConvertersCollection.Count; j++)
                        {
                            if (vmIndoorUnitsTurn.CurrentSystem.ModeConvertersCollection[j].M_Guid == ducDatas[i]._guid)
                            {
                                list.Add(vmIndoorUnitsTurn.CurrentSystem.ModeConvertersCollection[j]);
                                // Only the first converter with a given guid is taken for each
                                // tree entry.
                                break;
                            }
                        }
                    }

                    this.vmIndoorUnitsTurn.CurrentSystem.ModeConvertersCollection = list;
                }
                else
                {
                    // Otherwise the flattened tree data from getModelTreeData goes to
                    // ChangeIDUOrderHR.
                    var ducDatas = this.vmIndoorUnitsTurn.getModelTreeData(this.vmIndoorUnitsTurn.treeData);
                    this.vmIndoorUnitsTurn.ChangeIDUOrderHR(ducDatas);
                }
            }
            else
            {
                // IduCollection already holds the order made by the move buttons, so its IDs are
                // collected in that order for ChangeIDUOrderHP.
                var indusId = new List<Guid>();
                foreach (var indoorUnitse in this.vmIndoorUnitsTurn.CurrentSystem.IduCollection)
                {
                    indusId.Add(indoorUnitse.ID);
                }

                this.vmIndoorUnitsTurn.ChangeIDUOrderHP(indusId);
            }

            this.Close();
        }

        /// <summary>
        /// Closes without calling any order method; moves already made in treeData or IduCollection
        /// remain in those collections.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
