/*
 * Lets the user choose which heat-recovery outputs to export and writes them into a new
 * time-stamped folder under a chosen directory. Checking nodes in the tree fills SelectedItemMap
 * with node names. The start button reads that map and the two format check boxes to decide which
 * exporters to call, and moves the progress bar by an equal share for each one. At construction,
 * captions are replaced from a language table picked by Init.selectlangle. The second button
 * resets the bar and prints the tree's check state to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace fennoVex
{
    public partial class heatOutput : Form
    {
        /// <summary>
        /// Keys are names of checked nodes that have no children, or children of a checked node;
        /// values are always true, so only the keys matter. The key count sets the progress step in
        /// button1_Click.
        /// </summary>
        private Dictionary<string, bool> SelectedItemMap;
        private const int MAXBAR = 100;

        
        public heatOutput()
        {
            this.InitializeComponent();
            this.SelectedItemMap = new Dictionary<string, bool>();
            // Progress uses a fixed 0 to MAXBAR scale, whatever the number of items chosen.
            this.progressBar1.Maximum = heatOutput.MAXBAR;
            this.treeView1.ExpandAll();
            string selectlangle = Init.selectlangle;
            // Any other language value keeps the captions set in the designer.
            switch (selectlangle)
            {
                case "English":
                    this.getxml("English");
                    return;
                case "Chinese":
                    this.getxml("Chinese");
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Matches each direct child control of the form, each root node and each node one level
        /// below it by Name against the keys of the "output" section, and copies the mapped text.
        /// Controls inside the group boxes are not in this.Controls, so they are not visited. The
        /// table is read again on every inner pass.
        /// </summary>
        private void getxml(string name)
        {
            foreach (Control control in this.Controls)
            {
                foreach (string key in XmlOperator.ReadXML(name, "output").Keys)
                {
                    if (key == control.Name)
                    {
                        control.Text = XmlOperator.ReadXML(name, "output")[control.Name];
                    }
                }
            }
            foreach (TreeNode tn in this.treeView1.Nodes)
            {
                foreach (string key in XmlOperator.ReadXML(name, "output").Keys)
                {
                    if (key == tn.Name)
                    {
                        tn.Text = XmlOperator.ReadXML(name, "output")[tn.Name];
                    }
                }
                // Only two tree levels are visited, which matches the depth of the designer's
                // tree.
                foreach (TreeNode ctn in tn.Nodes)
                {
                    foreach (string key in XmlOperator.ReadXML(name, "output").Keys)
                    {
                        if (key == ctn.Name)
                        {
                            ctn.Text = XmlOperator.ReadXML(name, "output")[ctn.Name];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each node's caption and check state to the console, roots first and then their
        /// direct children.
        /// </summary>
        private void showTreeNodes()
        {
            TreeNodeCollection nodes = this.treeView1.Nodes;
            foreach (TreeNode node in nodes)
            {
                string nodeName = node.Text;
                bool nodeChecked = node.Checked;
                Console.WriteLine("[Node]Name:" + nodeName + ",Checked:" + nodeChecked);
                TreeNodeCollection childrenNodes = node.Nodes;
                if (childrenNodes.Count > 0)
                {
                    foreach (TreeNode cNode in childrenNodes)
                    {
                        string cNodeName = cNode.Text;
                        bool cNodeChecked = cNode.Checked;
                        Console.WriteLine("[ChildNode]Name:" + cNodeName + ",Checked:" + cNodeChecked);
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowDialog();
            string selectedPath = folderBrowserDialog.SelectedPath;
            this.button2.Enabled = false;
            // If the dialog is cancelled, SelectedPath is empty and nothing is exported.
            if (selectedPath != null && selectedPath.Length != 0)
            {
                // Only tree selections are counted, so ticking just .xls or .dxf with no tree item
                // still shows the prompt.
                int count = this.SelectedItemMap.Count;
                if (count == 0)
                {
                    MessageBox.Show("Please select the items need to output!");
                }
                else
                {
                    // The date parts are joined without padding into one folder name. If that
                    // folder already exists, CreateDirectory returns it rather than failing.
                    selectedPath = Directory.CreateDirectory(string.Concat(new string[]
                    {
                        selectedPath,
                        "\\",
                        DateTime.Now.Year.ToString(),
                        DateTime.Now.Month.ToString(),
                        DateTime.Now.Day.ToString(),
                        DateTime.Now.Hour.ToString(),
                        DateTime.Now.Minute.ToString()
                    })).FullName;
                    // The step uses integer division. For example, three selected items give 100 /
                    // 3 = 33, so three steps reach 99. Selected names such as material_list count
                    // toward the divisor but never move the bar.
                    int times = heatOutput.MAXBAR / count;
                    this.progressBar1.Value = 0;
                    int doneCount = 0;
                    if (this.SelectedItemMap.ContainsKey("pipeline"))
                    {
                        HeatRecoveryPipeForm heatPipeline = heat.getheatPipeline();
                        heatPipeline.saveAllPipeImages(selectedPath);
                        doneCount++;
                        // Setting a ProgressBar Value above Maximum throws, so each step is
                        // applied only while it still fits.
                        if (this.progressBar1.Value + times <= heatOutput.MAXBAR)
                        {
                            this.progressBar1.Value += times;
                        }
                    }
                    if (this.SelectedItemMap.ContainsKey("wiring"))
                    {
                        // When no wiring form is available, nothing is saved and the bar stays
                        // put, but the item is still counted as done.
                        HeatRecoveryWiringForm wiring = heat.getWiring();
                        if (wiring != null)
                        {
                            wiring.saveAllTransImages(selectedPath);
                            wiring.saveAllPowerImages(selectedPath);
                            if (this.progressBar1.Value + times <= heatOutput.MAXBAR)
                            {
                                this.progressBar1.Value += times;
                            }
                        }
                        doneCount++;
                    }
                    // DXF export depends only on its check box, not on the tree, yet it uses the
                    // step worked out from the tree count.
                    if (this.dxf_checkBox.Checked)
                    {
                        HeatRecoveryPipeForm heatPipeline = heat.getheatPipeline();
                        heatPipeline.drawAllUnitDXF(selectedPath);
                        doneCount++;
                        if (this.progressBar1.Value + times <= heatOutput.MAXBAR)
                        {
                            this.progressBar1.Value += times;
                        }
                    }
                    if (this.xls_checkBox.Checked)
                    {
                        // Base.outtype chooses which Excel exporter runs. Values other than 8 or 7
                        // produce no workbook.
                        if (Base.outtype == 8)
                        {
                            HeatoperateEXcelmethodPro.getexcel(selectedPath);
                        }
                        else if (Base.outtype == 7)
                        {
                            heatoperateEXcelmethodAll.getexcel(selectedPath);
                        }
                    }
                    // The bar is forced to full here, so the check that follows always passes and
                    // "Done!" always shows.
                    this.progressBar1.Value = heatOutput.MAXBAR;
                    if (this.progressBar1.Value == heatOutput.MAXBAR)
                    {
                        MessageBox.Show("Done!");
                    }
                    this.button2.Enabled = true;
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.progressBar1.Value = 0;
            this.showTreeNodes();
        }

        /// <summary>
        /// Setting a child's Checked property raises AfterCheck again for that child, so the
        /// handler runs again for each child it changes. A checked node that has children adds only
        /// its children's names to the map, never its own.
        /// </summary>
        private void treeView1_AfterChecked(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            TreeNode parent = node.Parent;
            TreeNodeCollection nodes = node.Nodes;
            if (node.Checked)
            {
                if (nodes != null && nodes.Count != 0)
                {
                    foreach (TreeNode childNode in nodes)
                    {
                        childNode.Checked = true;
                        if (!this.SelectedItemMap.ContainsKey(childNode.Name))
                        {
                            this.SelectedItemMap.Add(childNode.Name, true);
                        }
                    }
                }
                else if (!this.SelectedItemMap.ContainsKey(node.Name))
                {
                    this.SelectedItemMap.Add(node.Name, true);
                }
            }
            else
            {
                if (this.SelectedItemMap.ContainsKey(node.Name))
                {
                    this.SelectedItemMap.Remove(node.Name);
                }
                // Unchecking a child clears its parent only once no sibling is left checked.
                if (parent != null)
                {
                    if (this.allChildrenUnChecked(parent) && parent.Checked)
                    {
                        parent.Checked = false;
                    }
                }
                else if (nodes != null && nodes.Count != 0)
                {
                    foreach (TreeNode childNode in nodes)
                    {
                        childNode.Checked = false;
                        if (this.SelectedItemMap.ContainsKey(childNode.Name))
                        {
                            this.SelectedItemMap.Remove(childNode.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for a node with no children, because the loop never runs.
        /// </summary>
        private bool allChildrenUnChecked(TreeNode node)
        {
            TreeNodeCollection nodes = node.Nodes;
            foreach (TreeNode childNode in nodes)
            {
                if (childNode.Checked)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
