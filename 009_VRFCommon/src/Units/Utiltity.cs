/*
 * Static helpers used across the program: process checks, wildcard matching, DataTable lookups
 * (nearest value, filtering, row-to-column pivoting, nearest rows), number, date and GUID
 * conversion, rounding, spreadsheet-style column letters, and XML or binary file serialization.
 * Most numeric converters first pass text through GetNumber, which rewrites the decimal separator
 * to the current culture's before parsing. DTConvertNumberString does the reverse and forces '.',
 * which DataTable filter expressions need; GetValue uses both directions. The class holds no
 * instance state, and its one static property is only stored, never read, by the code here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace VRFCommon.Units
{
    public class Utiltity
    {
        /// <summary>
        /// P/Invoke declaration of the Windows GDI function that reads a capability value of a
        /// device context.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int Index);

        /// <summary>
        /// 判断程序是否已经启动
        /// </summary>
        /// <param name="processName">不带扩展名的程序名</param>
        /// <returns>true为启动 false为没有启动</returns>
        public static bool IsProcessStarted(string processName)
        {
            // Looks only at processes on the local machine, and matches names without the ".exe"
            // extension.
            System.Diagnostics.Process[] temp = System.Diagnostics.Process.GetProcessesByName(processName);
            if (temp.Length > 0) return true;
            else { return false; }
        }

        /// <summary>
        /// 判断操作系统是否为64位
        /// </summary>
        /// <returns></returns>
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>判断路径是否有非法字符</summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsErrorFileName(string pathName)
        {
            // The invalid file-name set includes directory separators, so a full path containing
            // '\' or '/' counts as invalid here.
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                if (pathName.Contains(c.ToString())) { return true; }
            }
            return false;
        }
        #region 通配符模糊匹配
        /// <summary>
        /// 通配符模糊匹配
        /// </summary>
        /// <param name="strFuzzy">模糊匹配字符串，可以使用通配符*</param>
        /// <param name="strDistinct">和模糊匹配字符串比较以验证是否满足模糊匹配</param>
        /// <returns>如果满足匹配条件返回true，否则返回false</returns>
        public static bool Matches(string strFuzzy, string strDistinct)
        {
            bool result = false;//定义匹配并返回结果变量并赋初值为false
            //匹配正则表达式也替换通配符
            strFuzzy = strFuzzy.Replace("(", "@");
            strFuzzy = strFuzzy.Replace(")", "@");
            strDistinct = strDistinct.Replace("(", "@");
            strDistinct = strDistinct.Replace(")", "@");
            // Runs of up to five '*' collapse to one before translation.
            string pattern = strFuzzy.Replace("****", "*");
            pattern = pattern.Replace("***", "*");
            // Each '*' becomes "(.*.)", which needs at least one character, so "A*" matches "AB"
            // but not "A". Other regex characters pass through unescaped; for example '.' matches
            // any character.
            pattern = pattern.Replace("**", "*").Replace("*", "(.*.)");//替换通配符*为正则表达式
            result = Regex.IsMatch(strDistinct, "^" + pattern + "$", RegexOptions.Singleline);
            return result;//将正则表达式匹配结果作为返回值返回
        }
        #endregion

        /// <summary>
        /// 获得最近有效的值
        /// </summary>
        /// <param name="dt">有效值集合数组</param>
        /// <param name="value">测试数值</param> 
        /// <param name="type">取值类型 1：最近，等距时取较小值 2：最近，等距时取较大值 其他：不处理</param>
        /// <returns></returns>
        public static double GetValue(DataTable dt, double value, int type, bool bIsFrosting = false)
        {
            // Rounding to 4 places first keeps float noise out of both the filter text and the
            // distance comparisons below.
            value = ConvertDouble(value, 4);
            // The table must have a numeric "Value" column. The literal is forced to use '.',
            // because filter expressions do not follow the current culture.
            DataRow[] rows = dt.Select(string.Format("Value<={0}", DTConvertNumberString(value)), "Value");
            DataRow[] rows2 = dt.Select(string.Format("Value>={0}", DTConvertNumberString(value)), "Value");

            // left is the largest value at or below the input and right is the smallest at or
            // above it. If only one side exists, both sides become that value.
            double left = double.MinValue;
            double right = double.MaxValue;

            if (rows.Length > 0)
            {
                left = ConvertDouble(rows[rows.Length - 1]["Value"]);
            }
            else
            {
                if (rows2.Length > 0)
                {
                    left = ConvertDouble(rows2[0]["Value"]);
                }
            }

            if (rows2.Length > 0)
            {
                right = ConvertDouble(rows2[0]["Value"]);
            }
            else
            {
                right = left;
            }


            // Example with values {1,2,3} and input 2.5: left=2 and right=3 are equally distant,
            // so type 1 returns 2 and type 2 returns 3. Any type other than 1 or 2 returns the
            // rounded input.
            if (type == 1)
            {
                if (ConvertDouble(Math.Abs(right - value), 4) == ConvertDouble(Math.Abs(left - value), 4))
                    value = left;
                else if (ConvertDouble(Math.Abs(right - value), 4) < ConvertDouble(Math.Abs(left - value), 4))
                {
                    value = right;
                }
                else
                    value = left;
            }
            else if (type == 2)
            {
                if (ConvertDouble(Math.Abs(right - value), 4) == ConvertDouble(Math.Abs(left - value), 4))
                {
                    // With bIsFrosting, a tie picks the value of larger magnitude. For {-3,-2} and
                    // input -2.5 this gives -3 instead of -2.
                    if (bIsFrosting)
                    {
                        value = Math.Abs(right) > Math.Abs(left) ? right : left;
                    }
                    else
                    {
                        value = right;
                    }
                }
                else if (ConvertDouble(Math.Abs(right - value), 4) < ConvertDouble(Math.Abs(left - value), 4))
                {
                    value = right;
                }
                else
                    value = left;

            }
            return value;
        }
        /// <summary>
        /// 将数组转成DataTable格式，列名固定为Value
        /// </summary>
        /// <param name="Array">将要进行转换的数组</param>
        /// <returns></returns>
        public static DataTable ArrayConvertToDatatable(string[] Array)
        {
            // Builds the single "Value" column that GetValue selects on. Entries that do not parse
            // become 0.
            DataTable dt = new DataTable();
            dt.Columns.Add("Value", typeof(Double));

            for (int i = 0; i < Array.Length; i++)
            {
                DataRow dr = dt.NewRow();
                dr["Value"] = Utiltity.ConvertDouble(Array[i].ToString());
                dt.Rows.Add(dr);
            }
            return dt;
        }
        #region 
        /// <summary>
        /// 筛选DataTable，并返回查询结果
        /// </summary>
        /// <param name="dt">要筛选的DataTablen集</param>
        /// <param name="condition">筛选条件</param> 
        /// <param name="sort">排序条件</param> 
        /// <returns></returns>
        public static DataTable FilterDataTable(DataTable dt, string condition, string sort = null)
        {
            DataRow[] drArray = null;
            if (dt != null)
            {
                // An empty or whitespace condition returns the caller's own table, not a copy. A
                // null condition throws on Trim.
                if (condition.Trim() == "")
                {
                    return dt;
                }
                else
                {
                    DataTable NewDt = new DataTable();//声明目标DataTable           
                    // Clone copies only the schema. Matching rows are imported in the order Select
                    // returns them, which follows sort when one is given.
                    NewDt = dt.Clone();                      //克隆dt 的结构，包括所有 

                    if (sort == null)
                        drArray = dt.Select(condition);
                    else
                    {
                        drArray = dt.Select(condition, sort);
                    }
                    for (int j = 0; j < drArray.Length; j++)      //将DataRow复制到DataTable中                      
                    {
                        NewDt.ImportRow(drArray[j]);
                    }
                    return NewDt;
                }
            }
            else return null;
        }
        #endregion

        /// <summary>
        /// 行转列
        /// </summary>
        /// <param name="DataTableSource"></param>
        /// <param name="groupbyDataMeber">主树</param>
        /// <param name="needTransDataMenber">需要转为列的字段</param>
        /// <param name="data">数据值</param>
        /// <param name="defaultvalue">默认值</param>
        /// <param name="sortfild">排序字段</param>
        /// <param name="DataType">排序字段类型，主要用于NIMi,DN等不是数字却是数字排序的编辑。填写该字段默认调用代码来进行特殊排序</param>
        /// <returns></returns>
        public static DataTable TransRowToCol(DataTable DataTableSource, string groupbyDataMeber, string needTransDataMenber, string data, string defaultvalue, string sortfild, Type DataType = null)
        {
            DataTable DataSource = new DataTable();
            // The non-empty " 1=1 " condition forces a copy, so the row removals further down
            // never touch the caller's table.
            DataSource = FilterDataTable(DataTableSource, " 1=1 ", sortfild);
            if (DataType == typeof(string))
            {
                // When the pivot values are string-typed, an expression column holding the length
                // of sortfild sorts shorter values first, so "9" precedes "10" and "DN8" precedes
                // "DN10".
                DataSource.Columns.Add("APDSortNum", typeof(Int32), string.Format("len({0})", sortfild));

                DataSource.DefaultView.Sort = string.Format("APDSortNum,{0}", sortfild);
                DataSource = DataSource.DefaultView.ToTable();
            }

            DataTable newDataTable = new DataTable();
            bool IsGroup = true;
            //匹配groupbyDataMenber,添加入新表
            string[] allfile = groupbyDataMeber.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            int strsize = allfile.Length;
            for (int i = 0; i < allfile.Length; i++)
            {
                DataColumn dtc = new DataColumn();
                dtc.ColumnName = allfile[i].ToString();
                if (DataSource.Columns.Contains(dtc.ColumnName))
                {
                    dtc.DataType = DataSource.Columns[dtc.ColumnName].DataType;
                }
                newDataTable.Columns.Add(dtc);
            }
            //匹配needTransDataMenber，添加入新表FBS FBSA FBSB FBSC FBSD
            for (int i = 0; i < DataSource.Rows.Count; i++)
            {
                string needTransDataMenberValue = DataSource.Rows[i][needTransDataMenber].ToString();
                for (int j = newDataTable.Columns.Count - 1; j >= 0; j--)
                {
                    if (needTransDataMenberValue == newDataTable.Columns[j].ColumnName)
                    {
                        break;
                    }
                    else
                    {
                        if (j == 0) //befor insert 
                        {
                            // A null DataType defaults to string. It is assigned back to the
                            // parameter, so every later pivot column gets the same type.
                            if (DataType == null) DataType = typeof(string);
                            DataColumn dtc = new DataColumn();
                            dtc.DataType = DataType;
                            dtc.ColumnName = needTransDataMenberValue;
                            newDataTable.Columns.Add(dtc);
                        }
                    }
                }
            }
            // 开始赋值



            for (int i = 0; i < DataSource.Rows.Count; i++)
            {
                DataRow newdr = newDataTable.NewRow();
                for (int j = 0; j < strsize; j++)
                {
                    newdr[allfile[j]] = DataSource.Rows[i][allfile[j]].ToString();
                }
                for (int c = strsize; c < newDataTable.Columns.Count; c++)
                {
                    if (DataSource.Rows[i][needTransDataMenber].ToString() == newDataTable.Columns[c].ColumnName)
                    {
                        newdr[newDataTable.Columns[c].ColumnName] = DataSource.Rows[i][data].ToString();
                    }
                    else
                    {
                        // A null defaultvalue leaves unmatched cells as DBNull.
                        if (defaultvalue != null)
                            newdr[newDataTable.Columns[c].ColumnName] = defaultvalue;
                    }
                }
                newDataTable.Rows.Add(newdr);

                // Later source rows whose group fields all equal the row just added are merged
                // into it, whether or not they are adjacent.
                for (int k = i + 1; k < DataSource.Rows.Count; k++)
                {
                    for (int z = 0; z < strsize; z++)
                    {
                        if (DataSource.Rows[k][allfile[z]].ToString() != newDataTable.Rows[newDataTable.Rows.Count - 1][allfile[z]].ToString())
                        {
                            IsGroup = false;
                            break;
                        }
                        else
                            IsGroup = true;
                    }
                    if (IsGroup)
                    {
                        // 赋值
                        for (int c = strsize; c < newDataTable.Columns.Count; c++)
                        {
                            if (DataSource.Rows[k][needTransDataMenber].ToString() == newDataTable.Columns[c].ColumnName)
                            {
                                newDataTable.Rows[newDataTable.Rows.Count - 1][c] = DataSource.Rows[k][data].ToString();
                                // A merged row is removed so the outer loop does not start a new
                                // output row for it, and k-- keeps the scan from skipping the row
                                // that shifts into this index.
                                DataSource.Rows.RemoveAt(k);
                                k--;
                                break;
                            }
                        }
                    }
                }
            }
            DataView dv = new DataView(newDataTable);
            // The final sort reuses the group-by string as the DataView sort expression.
            dv.Sort = groupbyDataMeber;
            return dv.ToTable();
        }

        /// <summary>
        /// Static table shared by all callers; nothing in this class reads or writes it.
        /// </summary>
        public static DataTable TransMestricToIntch { get; set; }

        /// <summary>
        /// Hashtable的key升序排序
        /// </summary>
        /// <param name="ht">Hashtable</param>
        /// <returns>按键排序的OrderedDictionary</returns>
        public static OrderedDictionary HashKeySort(Hashtable ht)
        {
            // ArrayList.Sort needs mutually comparable keys. The foreach then casts each key to
            // string, so non-string keys throw InvalidCastException.
            ArrayList arrayList = new ArrayList(ht.Keys);
            arrayList.Sort();
            OrderedDictionary hashtable = new OrderedDictionary();
            foreach (string str in arrayList)
            {
                hashtable.Add(str, ht[str]);
            }
            return hashtable;
        }

        /// <summary>
        ///  将list转换为字符串[已验证]
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string ToIdStr(List<Guid> list)
        {
            // Produces quoted, comma-separated values such as 'g1','g2'. An empty list gives an
            // empty string.
            StringBuilder stringBuilder = new StringBuilder();
            foreach (Guid guid in list)
            {
                // An empty builder marks the first item, which gets no leading comma.
                if (stringBuilder.ToString() == string.Empty)
                {
                    StringBuilder stringBuilder1 = stringBuilder;
                    string[] str = new string[] { "'", guid.ToString(), "'" };
                    stringBuilder1.Append(string.Concat(str));
                }
                else
                {
                    StringBuilder stringBuilder2 = stringBuilder;
                    string[] strArrays = new string[] { ",'", guid.ToString(), "'" };
                    stringBuilder2.Append(string.Concat(strArrays));
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// 将数字转换为类似于excel单元格格式的字母 例：1 -> A ,27 -> AA
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static string IntToMoreChar(int value)
        {
            // Bijective base 26 with digits 1..26, and value is expected to be at least 1. A
            // remainder of 0 is turned into 26 by borrowing one from the next digit.
            string re = string.Empty;
            List<int> fragment = new List<int>();
            while (value / 26 != 0 || value % 26 != 0)//value等于26的时候 26%26==0 26/26==1 
            {
                // Digits are collected least significant first, for example 52 gives [0,2].
                fragment.Add(value % 26);
                value = value / 26;
            }
            for (int i = 0; i < fragment.Count - 1; i++)
            {
                // Continuing the example, [0,2] becomes [26,1]. For 26, [0,1] becomes [26,0].
                if (fragment[i] == 0)
                {
                    fragment[i + 1] -= 1;
                    fragment[i] = 26;
                }
            }
            // A high digit left at 0 by the borrow is dropped, so 26 gives [26], which reads as
            // "Z".
            if (fragment[fragment.Count - 1] == 0)
            {
                fragment.Remove(fragment[fragment.Count - 1]);
            }
            for (int i = fragment.Count - 1; i >= 0; i--)
            {
                // Adding 64 maps 1 to 'A' and 26 to 'Z', giving "AZ" for 52.
                char cha = (char)(fragment[i] + 64);
                re += cha;
            }
            return re;
        }

        /// <summary>
        /// 将 类似于excel单元格格式的字母转换为数字 例：A  ->  1, AA  ->  27
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int MoreCharToInt(string value)
        {
            int reInt = 0;
            int j = 0;
            // Reads from the rightmost character, weighting each position by a power of 26. "AA"
            // gives 1*26 + 1 = 27. Uppercase letters are expected, because any other character
            // still contributes its code minus 64.
            for (int i = value.Length - 1; i >= 0; i--)
            {
                int chaInt = System.Convert.ToInt32(value[i]);
                chaInt = chaInt - 64;
                reInt += (int)Math.Pow(26, j) * chaInt;
                j++;
            }
            return reInt;
        }

        /// <summary>
        /// 小数规范化方法
        /// </summary>
        /// <param name="value">输入decimal的小数值</param>
        /// <param name="digit">小数位数</param>
        /// <returns></returns>
        public static string BQ(decimal value, int digit)
        {
            // Only values under 10 are padded. digit 2, 3 and 4 prefix one, two and three zeros,
            // so BQ(3.0m, 3) returns "003.0". Any other digit returns the plain text.
            string re = value.ToString();
            if (digit == 2)//    3.0   --->    03.0
            {
                if (value < 10)
                {
                    re = "0" + value.ToString();
                }
            }
            else if (digit == 3)
            {
                if (value < 10)
                {
                    re = "00" + value.ToString();
                }
            }
            else if (digit == 4)
            {
                if (value < 10)
                {
                    re = "000" + value.ToString();
                }
            }
            else
            {
                re = value.ToString();
            }
            return re;
        }

        /// <summary>
        /// 根据枚举和值获取Key
        /// </summary>
        /// <param name="enumType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetEnumKey(Type enumType, int value)
        {
            // Returns the first name whose value equals the given int, or an empty string when
            // none does.
            string[] names = System.Enum.GetNames(enumType);
            Array values = System.Enum.GetValues(enumType);
            for (int i = 0; i < values.Length; i++)
            {
                if (value == ((int)values.GetValue(i)))
                    return names[i].ToString();
            }
            return string.Empty;
        }

        public static decimal NDec(object value)
        {
            // null, DBNull, empty, whitespace and the text "NULL" in any case all give 0. Anything
            // else goes to Convert.ToDecimal, which uses the current culture and throws on text it
            // cannot parse.
            if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
            {
                return 0;
            }
            else
            {
                if (value is string)
                {
                    var v = Convert.ToString(value).Trim();
                    if (v.Length == 0)
                    {
                        return 0M;
                    }
                    if (string.Compare(v, "NULL", true) == 0)
                    {
                        return 0M;
                    }
                    value = v;
                }
                return Convert.ToDecimal(value);
            }
        }

        /// <summary>
        /// 根据条件创建新DataTable
        /// </summary>
        /// <param name="IsotpeDt"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static DataTable GetNewDataTable(DataTable dt, string condition)
        {
            if (dt != null)
            {
                DataTable NewDt = new DataTable();
                NewDt = dt.Clone();
                // Unlike FilterDataTable, the condition is used as is and always yields a new
                // table.
                DataRow[] drArray = dt.Select(condition);
                for (int j = 0; j < drArray.Length; j++)
                {
                    NewDt.ImportRow(drArray[j]);
                }
                return NewDt;
            }
            else return null;
        }

        /// <summary>
        /// 最邻近算法
        /// </summary>
        /// <param name="dt">数据源</param>
        /// <param name="condition">条件表达式</param>
        /// <param name="qty">基值</param>
        /// <returns>最邻近的一族</returns>
        public static DataTable FindProximal(DataTable dt, string condition, decimal qty)
        {
            // Copying through the default view and then clearing it keeps the schema for the
            // result table.
            DataTable dtret = dt.DefaultView.ToTable();
            decimal proximal_p;
            proximal_p = 0;
            decimal proximal_n;
            proximal_n = 0;
            bool bfindP = false;
            bool bfindN = false;
            List<int> blister = new List<int>();
            List<int> slister = new List<int>();
            List<int> rlister = new List<int>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // condition names a column. Only non-negative values with up to two decimals, such
                // as "12" or "3.5", take part, and other rows are ignored.
                if (dt.Rows[i][condition] != null && Regex.IsMatch(dt.Rows[i][condition].ToString(), @"^\d\d*(\.\d\d?)?$"))
                {
                    decimal delt = NDec(dt.Rows[i][condition].ToString()) - qty;
                    if (delt == 0)
                    {
                        rlister.Add(i);
                        continue;
                    }
                    else if (delt > 0)
                    {
                        // The first positive difference seeds proximal_p, so the same row is then
                        // added by the equality check that follows.
                        if (!bfindP)
                        {
                            proximal_p = delt;
                            bfindP = true;
                        }
                        if (delt == proximal_p)
                        {
                            blister.Add(i);
                        }
                        // A strictly closer value above restarts the tie list. proximal_n mirrors
                        // this for values below, where the closest difference is the largest
                        // negative one.
                        if (delt < proximal_p)
                        {
                            proximal_p = delt;
                            blister.Clear();
                            blister.Add(i);
                        }
                    }
                    else if (delt < 0)
                    {
                        if (!bfindN)
                        {
                            proximal_n = delt;
                            bfindN = true;
                        }
                        if (delt == proximal_n)
                        {
                            slister.Add(i);
                        }
                        if (delt > proximal_n)
                        {
                            proximal_n = delt;
                            slister.Clear();
                            slister.Add(i);
                        }
                    }
                }
            }
            // Result order is exact matches, then every row tied for nearest above, then every row
            // tied for nearest below. For qty 5 and values 3, 4, 4, 6, 7, 5 it is 5, 6, 4, 4. Rows
            // are imported from dt.Rows, not from the view.
            dtret.Clear();
            foreach (int i in rlister)
            {
                dtret.ImportRow(dt.Rows[i]);
            }
            foreach (int i in blister)
            {
                dtret.ImportRow(dt.Rows[i]);
            }
            foreach (int i in slister)
            {
                dtret.ImportRow(dt.Rows[i]);
            }
            return dtret;
        }

        /// <summary>
        /// 强制关闭指定进程
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool KillProcess(string processName)
        {
            try
            {
                foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcessesByName(processName))
                {
                    // A polite close request is tried first, and the process is killed only when
                    // that request cannot be sent.
                    if (!process.CloseMainWindow())
                    {
                        process.Kill();
                    }
                }
                // Returns true even when no process with that name exists.
                return true;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "强制结束 “" + processName + "” 进程失败: " + Environment.NewLine + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// 对数组进行排序
        /// </summary>
        /// <param name="arry"></param>
        /// <returns></returns>
        public static List<int> InOrder(List<int> listindex)
        {
            // Bubble sort, ascending, in place. The same list instance is returned.
            for (int i = 0; i < listindex.Count; i++)
            {
                for (int j = 0; j < listindex.Count - i - 1; j++)
                {
                    if (listindex[j + 1] < listindex[j])
                    {
                        Swap(listindex, j, j + 1);
                    }
                }
            }
            return listindex;
        }
        private static void Swap(List<int> listindex, int firstIndex, int secondIndex)
        {
            int temp;
            temp = listindex[firstIndex];
            listindex[firstIndex] = listindex[secondIndex];
            listindex[secondIndex] = temp;
        }

        #region 转换为long 类型
        /// <summary>
        /// 转换为long 类型 
        /// </summary>
        /// <param name="obj">要转换的值</param>
        /// <returns>转换后的long</returns>
        public static long ConvertLong(object obj)
        {
            // obj must not be null, because ToString is called on it directly. Text with a decimal
            // part makes long.Parse throw.
            obj = GetNumber(obj.ToString());
            if ((obj != null && !(obj is string && obj.ToString() == string.Empty)) == false || obj == DBNull.Value)
                return 0;
            else
                return long.Parse(obj.ToString());
        }
        #endregion

        #region 转换为Integer类型
        /// <summary>
        /// 转换为Integer 类型 
        /// </summary>
        /// <param name="obj">要转换的值</param>
        /// <returns>转换后的Integer</returns>
        public static int ConvertInt(object obj)
        {
            if (obj == null)
                return 0;
            obj = GetNumber(obj.ToString());
            int re_int = 0;
            bool re_bool = true;
            if (obj != null && !(obj is string && obj.ToString() == string.Empty))
            {
                // Whole numbers parse directly. Text with a separator falls back to float, and
                // Convert.ToInt32 rounds half to even, so "2.5" gives 2 and "3.5" gives 4.
                re_bool = int.TryParse(obj.ToString(), out re_int);
                if (!re_bool)
                {
                    if (obj.ToString().Contains('.') || obj.ToString().Contains(','))
                    {
                        float Saa = 0;
                        re_bool = float.TryParse(obj.ToString(), out Saa);
                        if (re_bool)
                        {
                            re_int = Convert.ToInt32(Saa);
                        }
                        else
                        {
                            // On any failure the error is logged and 0 is returned.
                            VRFHelper.Logger.Log(LogType.Error, "Utility.Convert()" + "单位转换失败！转换值为" + obj.ToString());
                        }
                    }
                    else
                        VRFHelper.Logger.Log(LogType.Error, "Utility.Convert()" + "单位转换失败！转换值为" + obj.ToString());
                }
            }
            return re_int;
        }
        #endregion

        #region 转换为decimal 类型
        /// <summary>
        /// 转换为decimal 类型 
        /// </summary>
        /// <param name="obj">要转换的值</param>
        /// <returns>转换后的decimal</returns>
        public static decimal ConvertDecimal(object obj, int decimals)
        {
            // Rounds half away from zero, so "2.345" with 2 decimals gives 2.35. obj must not be
            // null.
            obj = GetNumber(obj.ToString());
            if (obj == null || (obj != null && string.IsNullOrWhiteSpace(obj.ToString())))
                return decimal.Zero;
            else
                return decimal.Round(Convert.ToDecimal(obj.ToString().Trim()), decimals, MidpointRounding.AwayFromZero);
        }

        public static string DTConvertNumberString(object obj)
        {
            // Formatting 0.5 in the current culture and taking its second character yields the
            // culture's decimal separator.
            string re = obj.ToString();
            double sample = 0.5;
            string winSp = sample.ToString();
            string f_winSp = winSp.Substring(1, 1);
            // ASCII or full-width commas always become '.'. Otherwise the culture separator is
            // replaced, so 2.5 formatted as "2,5" becomes "2.5".
            if (re.Contains(",") || re.Contains("，"))
            {
                re = re.Replace(",", ".");
                re = re.Replace("，", ".");
            }
            else
            {
                re = re.Replace(f_winSp, ".");
            }
            return re;
        }
        #endregion

        #region 转换为decimal 类型
        /// <summary>
        /// 转换为decimal 类型 
        /// </summary>
        /// <param name="obj">要转换的值</param>
        /// <returns>转换后的decimal</returns>
        public static decimal ConvertDecimal(object obj)
        {
            obj = GetNumber(obj.ToString());
            // Unlike the two-argument overload, empty or invalid text makes decimal.Parse throw.
            return decimal.Parse(obj.ToString());
        }
        #endregion

        #region 转换为Bool
        /// <summary>
        /// 转换为bool 类型
        /// </summary>
        /// <param name="obj">要转换的值</param>
        /// <returns>bool 类型</returns>
        public static bool ConvertBool(object obj)
        {
            // Only "True" or "False", in any case, convert. Other non-empty text makes
            // Convert.ToBoolean throw.
            if (obj == null || (obj != null && obj.ToString() == string.Empty))
                return false;
            else
                return Convert.ToBoolean(obj.ToString());
        }
        #endregion

        #region 转换为DateTime
        /// <summary>
        /// 转换为 DateTime 类型
        /// </summary>
        /// <param name="obj">要转换的值</param>
        /// <returns></returns>
        public static DateTime ConvertDateTime(object obj)
        {
            DateTime result;
            // Unparsable text leaves MinValue, which is then replaced by the current time, as is
            // an explicit 0001-01-01.
            DateTime.TryParse(obj.ToString().Trim(), out result);
            if (result == DateTime.MinValue)
                result = DateTime.Now;
            return result;
        }
        #endregion

        /// <summary>
        /// 将数字字符串中的小数分隔符替换为当前系统的小数分隔符
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static string GetNumber(object instance)
        {
            if (instance == null)
                return "0";
            else
            {
                // The culture's separator is detected from how 0.5 formats.
                double sample = 0.5;
                string winSp = sample.ToString();
                string f_winSp = winSp.Substring(1, 1);
                // With '.' as the separator, ',' and '，' become '.'. With ',' the reverse happens,
                // and any other separator replaces all three.
                if (winSp.Contains("."))
                    instance = instance.ToString().Replace(",", ".").Replace("，", ".");
                else if (winSp.Contains(","))
                    instance = instance.ToString().Replace(".", ",");
                else if (winSp.Contains("，"))
                    instance = instance.ToString().Replace(".", "，");
                else if (f_winSp != "")
                    instance = instance.ToString().Replace(".", f_winSp).Replace(",", f_winSp).Replace("，", f_winSp);
                return instance.ToString();
            }
        }
        #region 转换为double
        /// <summary>
        /// 转换为double 类型 
        /// </summary>
        /// <param name="obj">要转换的值</param>
        /// <returns>转换后的double</returns>
        public static double ConvertDouble(object obj)
        {
            double re = 0;
            if (obj != null)
            {
                obj = GetNumber(obj.ToString());
                // Text that does not parse leaves 0.
                double.TryParse(obj.ToString(), out re);
            }
            return re;
        }

        /// <summary>
        /// 转换为指定位数的double 类型 
        /// </summary>
        /// <param name="value">要转换的值</param>
        /// <returns>转换后指定位数的double</returns>
        public static double ConvertDouble(double value, int decimals)
        {
            // Rounds half away from zero, so 2.5 with 0 decimals gives 3, not 2.
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region 转换为 float
        /// <summary>
        /// 转换为 float 
        /// </summary>
        /// <param name="obj">要转换的值</param>
        /// <returns></returns>
        public static float ConvertFloat(object obj)
        {
            obj = GetNumber(obj.ToString());
            // obj must not be null. Whitespace gives 0, while invalid text makes float.Parse
            // throw.
            if (obj == null || (obj != null && string.IsNullOrWhiteSpace(obj.ToString())))
                return 0;
            else
                return float.Parse(obj.ToString().Trim());
        }
        #endregion

        #region 转换为 string
        /// <summary>
        /// 转换为 string
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ConvertTostring(object obj)
        {
            return obj == null ? string.Empty : obj.ToString();
        }
        #endregion

        #region  ConvertGuidTostring
        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ConvertGuidTostring(object obj)
        {
            Guid result = Guid.Empty;
            if (obj == null || (obj != null && string.IsNullOrWhiteSpace(obj.ToString())))
                return Guid.Empty.ToString();
            // Text that is not a GUID makes TryParse leave Guid.Empty, so the empty GUID's text is
            // returned.
            Guid.TryParse(obj.ToString(), out result);
            return result.ToString();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Guid ConvertStringToGuid(object obj)
        {
            if (obj == null || (obj != null && string.IsNullOrWhiteSpace(obj.ToString())))
                return Guid.Empty;

            // Any parse failure gives Guid.Empty instead of an exception.
            try
            {
                return Guid.Parse(obj.ToString());
            }
            catch
            {
                return Guid.Empty;
            }
        }
        #endregion

        #region 时间日期复杂格式
        /// <summary>
        /// dateTime 类型的时间格式化 比如需要类型例如 yyyy-MM-dd HH:mm:ss
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="formatString"></param>
        /// <returns></returns>
        public static string DateTimeFormat(DateTime dt, string formatString)
        {
            // formatString must be a composite format such as "{0:yyyy-MM-dd HH:mm:ss}". A bare
            // pattern without {0} comes back unchanged.
            return string.Format(formatString, dt);
        }

        /// <summary>
        /// 日期时间的eq类型 数据库使用的时间类型的时间格式化 比如需要类型例如 yyyy-MM-dd HH:mm:ss
        /// </summary>
        /// <param name="DateTimeStr"></param>
        /// <param name="formatString"></param>
        /// <returns></returns>
        public static string DateTimeFormat(string DateTimeStr, string formatString)
        {
            // Text that does not parse formats the current time, following ConvertDateTime.
            return string.Format(formatString, ConvertDateTime(DateTimeStr));
        }
        #endregion

        #region 数学运算

        /// <summary>
        /// 四舍五入转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="digit"></param>
        /// <returns></returns>
        public static double C1Round(double value, int digit)
        {
            // Adding 0.5 and flooring rounds halves toward positive infinity. With digit 1, 1.25
            // gives 1.3 while -1.25 gives -1.2.
            double tenTimesPow = Math.Pow(10, digit);

            double roundValue = value * tenTimesPow;

            roundValue = roundValue + 0.5;

            return Math.Floor(roundValue) / tenTimesPow;
        }


        /// <summary>
        /// decimal转int
        /// </summary>
        /// <param name="num"></param>
        ///  四舍五入模式System.MidpointRounding.AwayFromZero
        /// <returns></returns>
        public static int ConvertDecimalToInt(decimal num)
        {
            // Halves round away from zero, so 2.5 gives 3 and -2.5 gives -3. decimal.ToInt32
            // throws when the result exceeds the int range.
            return decimal.ToInt32(decimal.Round(num, 0, System.MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// decimal转int
        /// </summary>
        /// <param name="num"></param>
        /// 四舍五入模式System.MidpointRounding.AwayFromZero
        /// <returns></returns>
        public static int ConvertDecimalToInt(object obj)
        {
            // null, empty text and DBNull give 0. Other text goes to decimal.Parse under the
            // current culture.
            if ((obj != null && !(obj is string && obj.ToString() == string.Empty)) == false || obj == DBNull.Value)
                return 0;
            else
                return decimal.ToInt32(decimal.Round(decimal.Parse(obj.ToString()), 0, System.MidpointRounding.AwayFromZero));
        }

        //功能:将某个double型的数字按指定的规则进行四舍五入
        //dblNum原始数字
        //iNum:保留的小数位数
        public static double m_mthRound(double dblNum, int iNum)
        {
            // Halves round away from zero, unlike Math.Round's default.
            double ret = Math.Round(dblNum, iNum, MidpointRounding.AwayFromZero);
            return ret;
        }

        //功能:将某个double型的数字按指定的规则进行四舍五入
        //dblNum:原始数字
        //iNum:从第几位小数开始进行四舍五入
        //iNumTo:对小数位数进行保留
        public static double m_mthRound(double dblNum, int iNum, int iNumTo)
        {
            double dblRetVal = dblNum;
            // Each pass rounds the original dblNum, so the result is dblNum rounded to iNum
            // places, and (1.2345, 2, 4) gives 1.23. If iNumTo is less than iNum the loop does not
            // run and dblNum is returned unchanged.
            for (int i = iNumTo; i >= iNum; i--)
            {
                dblRetVal = Math.Round(dblNum, i, MidpointRounding.AwayFromZero);
            }
            return dblRetVal;
        }

        /*
         * 功能：double类型上升取整
         * 规则：若小数位部分大于指定位，则上升取整
         * dblNum:原值
         * iNum:上升取整位，即从该位小数开始计，上升取整，如(1.23,1)，返回1.3
         * iNumTo:保留的小数位数，即如果dblNum有3位小数，将1到3都处理
         * eg:(3.026,2,3)=> 3.03
         */
        public static double m_mthRoundUp(double dblNum, int iNum, int iNumTo)
        {
            bool isMinus = false;
            // Works on the magnitude and restores the sign at the end, so negative input rounds
            // away from zero, and -1.23 with iNum 1 gives -1.3.
            if (dblNum < 0)
            {
                dblNum = -dblNum;
                isMinus = true;
            }
            double localValue = dblNum;
            // As in m_mthRound, the loop ends with dblNum rounded to iNum places.
            for (int i = iNumTo; i >= iNum; i--)
            {
                localValue = Math.Round(dblNum, i, MidpointRounding.AwayFromZero);
            }

            double delt = dblNum - localValue;

            // If rounding went down, one unit in the last kept place is added. (1.23, 1, 2) rounds
            // to 1.2 and becomes 1.3, while (3.026, 2, 3) rounds up to 3.03 and stays there.
            if (delt > 0)
            {
                double tmp = 1 / (double)Math.Pow(10, iNum);
                localValue += tmp;
            }

            if (isMinus)
            {
                return localValue * -1;
            }

            return localValue;
        }

        /************获取最大公约数**************/
        public static int GetGreatestCommonMeasure(int num1, int num2)
        {
            if (num1 == 0) return Math.Abs(num2);
            if (num2 == 0) return Math.Abs(num1);

            int maxValue;
            maxValue = 0;

            // Euclid's algorithm, starting with the larger value first. (12, 18) swaps to (18,
            // 12), giving remainder 6 and then 0, so the result is 6.
            if (num1 < num2)
            {
                maxValue = num1;
                num1 = num2;
                num2 = maxValue;
            }
            maxValue = num1 % num2;

            while (maxValue != 0)
            {
                num1 = num2;
                num2 = maxValue;
                maxValue = num1 % num2;
            }
            return Math.Abs(num2);
        }

         /************获取最小公倍数*************/
        public static int GetLeastCommonMultiple(int num1, int num2)
        {
            // A zero GCD happens only when both inputs are 0, and returning 0 then avoids dividing
            // by zero. (12, 18) gives 12*18/6 = 36.
            int GreatestCommonMeasure = GetGreatestCommonMeasure(num1, num2);
            if (GreatestCommonMeasure == 0) return 0;

            return (num1 * num2) / GreatestCommonMeasure;
        }

        #endregion
        #region 将List<String>以特定的分隔符分隔，返回分隔后的字符串
        /// <summary>
        /// 将List<String>以特定的分隔符分隔，返回分隔后的字符串
        /// </summary>
        /// <param name="myString">传入的值</param>
        /// <returns>返回字符串</returns>
        public static string ListToString(List<string> idList)
        {

            // Same quoted, comma-separated output as ToIdStr, for strings, and each id is inserted
            // as is.
            StringBuilder sbu = new StringBuilder();

            for (int i = 0; i < idList.Count; i++)
            {
                string id = idList[i];
                if (sbu.ToString() == string.Empty)
                    sbu.Append("'" + id + "'");
                else
                    sbu.Append(",'" + id + "'");
            }

            return sbu.ToString();
        } 
        #endregion

        /// <summary>
        /// 移除字符串中的数字
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string RemoveNumber(string key)
        {
            // \d matches any Unicode decimal digit, not only 0-9.
            return Regex.Replace(key, @"\d", "");
        }

        /// <summary>
        /// 移除字符串中非数字的字符
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string RemoveNotNumber(string key)
        {
            // Removes every run of non-digits, so "a1b22c" gives "122".
            return Regex.Replace(key, @"[^\d]*", "");
        }

        /// <summary>
        /// 移除字符串,前后一起移除
        /// </summary>
        /// <param name="str"></param>
        /// <param name="remover"></param>
        /// <returns></returns>
        public static string RemoveString(string str, string removerStr)
        {
            // Removes every occurrence, then trims whitespace at both ends of the result.
            return str.Replace(removerStr, string.Empty).Trim();
        }

        #region 序列化

        /// <summary>
        /// 取得程序当前所在位置
        /// </summary>
        public static string GetStartPath
        {
            get
            {
                // The application's base directory, which normally ends with a directory
                // separator.
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        #region 序列化XML |反序列化
        /// <summary>
        /// 序列化XML 反序列化
        /// </summary>
        /// <typeparam name="T">序列化的类</typeparam>
        /// <param name="source"></param>
        /// <returns>返回读取出来的扩张类</returns>
        public static T Get<T>(string source)
        {
            var entity = default(T);
            StringReader reader = null;
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                reader = new StringReader(source);
                // Any failure, including malformed XML or a null source, is rethrown as a plain
                // Exception with a fixed message.
                entity = (T)serializer.Deserialize(reader);
                reader.Close();
                return entity;
            }
            catch
            {
                if (reader != null) reader.Close();
                throw new Exception("Xml deserialization failed!");
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T GetPath<T>(string path)
        {
            var entity = default(T);
            // A missing file or any read or parse failure returns default(T), which is null for
            // reference types.
            if (!File.Exists(path)) return entity;
            FileStream fsStream = null;
            try
            {
                var xmlFormat = new XmlSerializer(typeof(T));
                fsStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                entity = (T)xmlFormat.Deserialize(fsStream);
                fsStream.Close();
            }
            catch
            {
                if (fsStream != null) fsStream.Close();
            }
            return entity;
        }

        /// <summary>
        /// 序列化 XML文件
        /// </summary>
        /// <typeparam name="T">序列化的类</typeparam>
        /// <param name="path">序列化文件的地址</param>
        /// <param name="entity">序列化的类实例</param>
        /// <returns>序列化成功返回true，否则返回false</returns>
        public static bool Set<T>(string path, T entity)
        {
            // A null entity throws. The exception message does not depend on T.
            if (entity == null)
                throw new Exception("Parameter humanResource is null!");
            FileStream fsStream = null;
            try
            {
                var xmlFormat = new XmlSerializer(typeof(T));
                // FileMode.Create creates the file or truncates an existing one. Any write failure
                // returns false.
                fsStream = new FileStream(path, FileMode.Create, FileAccess.Write);
                xmlFormat.Serialize(fsStream, entity);
                fsStream.Close();
                return true;
            }
            catch
            {
                if (fsStream != null) fsStream.Close();
                return false;
            }
        }
        public static object FileDeSerialize(string FilePath)
        {
            if (File.Exists(FilePath))
            {
                try
                {

                    // FileShare.Read lets other readers open the file at the same time.
                    FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);//创建文件流
                    BinaryFormatter format = new BinaryFormatter();                         //二进制格式化
                    object _dbProjectCache = format.Deserialize(fs);                        //二进制还原程序数据
                    fs.Close();                                                            //关闭文件流
                    return _dbProjectCache;

                }
                catch
                {
                    // A missing file or any failure while reading or deserializing gives null.
                    return null;
                }
            }
            else
            {
                return null;
            }


        }
        #endregion


        #endregion
    }
}
