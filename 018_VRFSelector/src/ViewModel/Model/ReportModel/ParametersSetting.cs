/*
 * Turns the checked state of the chapter tree into a flat set of booleans that says which report
 * chapters to include. LoadSetting walks the tree and handles each node's children before the node
 * itself. ChpaterSeting then maps the node's m_DealText key to one ChapterSeting flag through
 * GetStatement. Keys that match no case are ignored, and flags are never reset, so a reused
 * instance keeps the values from an earlier load.
 */
using System.Windows;
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    /// <summary>
    /// Owns one ChapterSeting, created in the constructor with all flags false.
    /// </summary>
    public class ChapterSetting
    {
        public ChapterSeting Chapter;

        public ChapterSetting()
        {
            Chapter = new ChapterSeting();
        }
        /// <summary>
        /// Depth-first walk. Every item and every Nodes collection must be non-null, since Count is
        /// read without a check; an empty collection just ends the recursion for that node.
        /// </summary>
        public void LoadSetting(System.Collections.ObjectModel.ObservableCollection<NodeXChapter> chapter)
        {
            foreach (var item in chapter)
            {
                if (item.Nodes.Count != 0)
                    LoadSetting(item.Nodes);

                // Runs after the children, so if two nodes share a key, the one visited last
                // decides that flag.
                ChpaterSeting(item);
            }
        }

        /// <summary>
        /// Reads only m_DealText and Checked and never looks at children. A parent's flag therefore
        /// reflects the Checked value that UpdateParentcheckState has already derived from them.
        /// </summary>
        public void ChpaterSeting(NodeXChapter chapter)
        {
            // Keys are matched exactly, case included. For example, a node keyed "VRF3.2" with
            // Checked null sets Vchapter3_2 to true, while an unknown key changes nothing.
            switch (chapter.m_DealText)
            {
                case "RT2":
                    Chapter.chapter2 = GetStatement(chapter.Checked);
                    break;
                case "RT2.1":
                    Chapter.chapter2_1 = GetStatement(chapter.Checked);
                    break;
                case "RT2.2":
                    Chapter.chapter2_2 = GetStatement(chapter.Checked);
                    break;
                case "RT2.3":
                    Chapter.chapter2_3 = GetStatement(chapter.Checked);
                    break;
                case "RT3":
                    Chapter.chapter3 = GetStatement(chapter.Checked);
                    break;
                case "VRF":
                    Chapter.VRF = GetStatement(chapter.Checked);
                    break;
                case "VRF3.1":
                    Chapter.Vchapter3_1 = GetStatement(chapter.Checked);
                    break;
                case "VRF3.2":
                    Chapter.Vchapter3_2 = GetStatement(chapter.Checked);
                    break;
                case "VRF3.3":
                    Chapter.Vchapter3_3 = GetStatement(chapter.Checked);
                    break;
                case "VRF3.4":
                    Chapter.Vchapter3_4 = GetStatement(chapter.Checked);
                    break;
                case "VRF3.5":
                    Chapter.Vchapter3_5 = GetStatement(chapter.Checked);
                    break;
                case "VRF3.6":
                    Chapter.Vchapter3_6 = GetStatement(chapter.Checked);
                    break;
                case "VRF3.7":
                    Chapter.Vchapter3_7 = GetStatement(chapter.Checked);
                    break;
                // Each case is independent, so Umatch being false does not clear the Uchapter3_x
                // flags; those follow their own nodes' Checked values.
                case "Umatch":
                    Chapter.Umatch = GetStatement(chapter.Checked);
                    break;
                case "Umatch3.1":
                    Chapter.Uchapter3_1 = GetStatement(chapter.Checked);
                    break;
                case "Umatch3.1.1":
                    Chapter.Uchapter3_1_1 = GetStatement(chapter.Checked);
                    break;
                case "Umatch3.1.2":
                    Chapter.Uchapter3_1_2 = GetStatement(chapter.Checked);
                    break;
                case "Umatch3.1.3":
                    Chapter.Uchapter3_1_3 = GetStatement(chapter.Checked);
                    break;
                case "Umatch3.2":
                    Chapter.Uchapter3_2 = GetStatement(chapter.Checked);
                    break;
                case "Umatch3.3":
                    Chapter.Uchapter3_3 = GetStatement(chapter.Checked);
                    break;
                case "Umatch3.3.1":
                    Chapter.Uchapter3_3_1 = GetStatement(chapter.Checked);
                    break;
                case "Umatch3.3.2":
                    Chapter.Uchapter3_3_2 = GetStatement(chapter.Checked);
                    break;
                case "RoofTop":
                    Chapter.RoofTop = GetStatement(chapter.Checked);
                    break;
                case "RT3.1":
                    Chapter.Rchapter3_1 = GetStatement(chapter.Checked);
                    break;
                case "RT3.1.1":
                    Chapter.Rchapter3_1_1 = GetStatement(chapter.Checked);
                    break;
                case "RT3.1.2":
                    Chapter.Rchapter3_1_2 = GetStatement(chapter.Checked);
                    break;
                case "RT3.2":
                    Chapter.Rchapter3_2 = GetStatement(chapter.Checked);
                    break;
                case "RT4":
                    Chapter.chapter4 = GetStatement(chapter.Checked);
                    break;
                case "RT5":
                    Chapter.chapter5 = GetStatement(chapter.Checked);
                    break;
                case "RT6":
                    Chapter.chapter6 = GetStatement(chapter.Checked);
                    break;
                case "RT7":
                    Chapter.chapter7 = GetStatement(chapter.Checked);
                    break;
                case "RT8":
                    Chapter.chapter8 = GetStatement(chapter.Checked);
                    break;
                case "RT9":
                    Chapter.chapter9 = GetStatement(chapter.Checked);
                    break;

            }
        }
        /// <summary>
        /// Only false excludes a chapter, so both true and null (partly checked) give true. A
        /// parent chapter with any checked or partial child is therefore kept.
        /// </summary>
        private bool GetStatement(bool? value)
        {
            if (value == false)
                return false;

            return true;
        }
    }
    /// <summary>
    /// Holds one bool for each key handled in ChpaterSeting; each stays false until a matching node
    /// sets it.
    /// </summary>
    public class ChapterSeting
    {
        public bool VRF { get; set; }
        public bool Umatch { get; set; }
        public bool RoofTop { get; set; }
        public bool chapter2 { get; set; }
        public bool chapter2_1 { get; set; }
        public bool chapter2_2 { get; set; }
        public bool chapter2_3 { get; set; }
        public bool chapter3 { get; set; }
        public bool Vchapter3_1 { get; set; }
        public bool Vchapter3_2 { get; set; }
        public bool Vchapter3_3 { get; set; }
        public bool Vchapter3_4 { get; set; }
        public bool Vchapter3_5 { get; set; }
        public bool Vchapter3_6 { get; set; }
        public bool Vchapter3_7 { get; set; }
        public bool Uchapter3_1 { get; set; }
        public bool Uchapter3_1_1 { get; set; }
        public bool Uchapter3_1_2 { get; set; }
        public bool Uchapter3_1_3 { get; set; }
        public bool Uchapter3_2 { get; set; }
        public bool Uchapter3_3 { get; set; }
        public bool Uchapter3_3_1 { get; set; }
        public bool Uchapter3_3_2 { get; set; }
        public bool Rchapter3_1 { get; set; }
        public bool Rchapter3_1_1 { get; set; }
        public bool Rchapter3_1_2 { get; set; }
        public bool Rchapter3_2 { get; set; }
        public bool chapter4 { get; set; }
        public bool chapter5 { get; set; }
        public bool chapter6 { get; set; }
        public bool chapter7 { get; set; }
        public bool chapter8 { get; set; }
        public bool chapter9 { get; set; }
    }

}
