/*
 * Keeps a per-user list of recently entered contact details in one table, matched by a Type column
 * and a Name, loaded lazily from ProjectInfo.xml and written back after changes. DataSet_All loads
 * the file on first access, or builds an empty table with the expected columns when the file is
 * missing or holds no tables. UpdateOrSave finds rows by Type and Name, refreshes or reuses them,
 * then persists. The lookup methods return rows of one Type sorted newest first by DateTime. All
 * state sits in static fields shared by every caller.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using VRFCommon.Helper;

namespace VRFSelector.Common
{
    public class ComboBoxHelper
    {
        /// <summary>
        /// Resolved once, when the class is first used, and shared by loading and saving.
        /// </summary>
        static string str_FileName = AppDataPathHelper.GetUserConfigFilePath("ProjectInfo.xml");
        static DataSet ds_All;

        public static DataSet DataSet_All
        {
            // ds_All stays null until the first read, so the file is read only when data is
            // needed; a value assigned through the setter replaces the loaded data and reaches
            // disk at the next WriteDataSetToXML.
            get
            {
                if (ds_All == null)
                {
                    LoadDataSetByXML();
                }
                return ds_All;
            }
            set { ds_All = value; }
        }


        /// <summary>
        /// Falls through to build a fresh schema when the file is absent or yields no tables, so
        /// after a successful call Tables[0] exists for the methods below.
        /// </summary>
        static void LoadDataSetByXML()
        {
            if (File.Exists(str_FileName))
            {
                ds_All = new DataSet();
                ds_All.ReadXml(str_FileName);
            }
            if (ds_All == null || ds_All.Tables.Count == 0)//新建
            {
                ds_All = new DataSet();
                ds_All.DataSetName = "ComboBox";
                DataTable dtTEMP = new DataTable();
                dtTEMP.Columns.Add("Type", typeof(string));
                dtTEMP.Columns.Add("Name", typeof(string));
                dtTEMP.Columns.Add("Job", typeof(string));
                dtTEMP.Columns.Add("Company", typeof(string));
                dtTEMP.Columns.Add("Address", typeof(string));
                dtTEMP.Columns.Add("phone", typeof(string));
                dtTEMP.Columns.Add("Fax", typeof(string));
                // DateTime drives the newest-first order of every Select below; IsLastTime is
                // stored but not read in this file.
                dtTEMP.Columns.Add("DateTime", typeof(DateTime));
                dtTEMP.Columns.Add("IsLastTime", typeof(bool));
                ds_All.Tables.Add(dtTEMP);
            }
        }


        /// <summary>
        /// 写Dataset到 XML
        /// </summary>
        public static void WriteDataSetToXML()
        {
            // Saves only what is already in memory; if nothing was ever loaded or assigned, no
            // file is written.
            if (ds_All != null)
            {
                ds_All.WriteXml(str_FileName);
            }
         }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted DataTable.Select filter
        /// literal, e.g. A'B becomes A''B; null passes through as null.
        /// </summary>
        static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        /// <param name="save">true:保存为最后一个人  false: 仅仅更新时间</param>
        public static void UpdateOrSave(string ComboBoxType, string strName, string strJob, string strCompany, string strAddress, string strTel, string strFax, bool save)
        {
            if (DataSet_All.Tables.Count == 0)
            {
                return;
            }

            // Both queries sort by DateTime descending, so index 0 is the most recent row; strName
            // is trimmed here and on every write, so it must not be null.
            DataRow[] sameDTU = DataSet_All.Tables[0].Select(String.Format("TYPE = '{0}' AND Name = '{1}'", EscapeFilterValue(ComboBoxType), EscapeFilterValue(strName.Trim())), "DateTime Desc");
            DataRow[] allDTU = DataSet_All.Tables[0].Select(String.Format("TYPE = '{0}'", EscapeFilterValue(ComboBoxType), strName.Trim()), "DateTime Desc");
            if (save)//保存为最后一个人
            {
                if (sameDTU.Count() > 0)  //有这个值了
                {
                    sameDTU[0]["DateTime"] = DateTime.Now;
                    sameDTU[0]["Job"] = strJob;
                    sameDTU[0]["Company"] = strCompany;
                    sameDTU[0]["Address"] = strAddress;
                    sameDTU[0]["Phone"] = strTel;
                    sameDTU[0]["Fax"] = strFax;
                }
                else if (allDTU.Count() > 9)//超过10项了，就剔除第10项
                {
                    allDTU[9]["Name"] = strName.Trim();
                    allDTU[9]["DateTime"] = DateTime.Now;
                    allDTU[9]["Job"] = strJob;
                    allDTU[9]["Company"] = strCompany;
                    allDTU[9]["Address"] = strAddress;
                    allDTU[9]["Phone"] = strTel;
                    allDTU[9]["Fax"] = strFax;
                }
                else
                {
                    DataRow tempDTU = DataSet_All.Tables[0].NewRow();
                    tempDTU["Type"] = ComboBoxType;
                    tempDTU["Name"] = strName.Trim();
                    tempDTU["Job"] = strJob;
                    tempDTU["Company"] = strCompany;
                    tempDTU["Address"] = strAddress;
                    tempDTU["Phone"] = strTel;
                    tempDTU["Fax"] = strFax;
                    tempDTU["IsLastTime"] = true;
                    tempDTU["DateTime"] = DateTime.Now;
                    DataSet_All.Tables[0].Rows.Add(tempDTU);
                }
            }
            else
            {
                // Without save, only an existing row's time is refreshed, which moves it to the
                // top of the sorted lists; an unknown name changes nothing, though the file is
                // still rewritten.
                if (sameDTU.Count() > 0)
                {
                    sameDTU[0]["DateTime"] = DateTime.Now;
                }
            }
            WriteDataSetToXML();
        }

        public static void SaveArea(string Area)
        {
            WriteDataSetToXML();
        }

        /// <summary>
        /// 得到最后一个人
        /// </summary>
        public static DataRow GetLastOneInfo(string ComboBoxType)
        {
            // Returns the newest row for the type, or null when there is no table or no matching
            // row.
            if(DataSet_All.Tables.Count>0)
            {
                DataRow[] res = DataSet_All.Tables[0].Select(String.Format("TYPE = '{0}'", EscapeFilterValue(ComboBoxType)), "DateTime Desc");
                if (res.Count() > 0)
                {
                    return res[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than an empty array when no row matches, so callers must check for
        /// null.
        /// </summary>
        public static DataRow[] GetInfoByType(string ComboBoxType)
        {
            if (DataSet_All.Tables.Count > 0)
            {
                DataRow[] res = DataSet_All.Tables[0].Select(String.Format("TYPE = '{0}'", EscapeFilterValue(ComboBoxType)), "DateTime Desc");
                if (res.Count() > 0)
                {
                    return res;
                }
            }

            return null;
        }

    }
}
