/*
 * Reads and updates tables in a password-protected Access database through the Jet OLE DB
 * provider, returning each query's rows as a DataSet. Most query methods follow one pattern. A
 * switch on an integer type writes a table name and one or more column names into the shared
 * static fields para0 to para2. The SQL text is then joined from those names. The caller's value
 * is either bound as a positional OLE DB parameter or written into the text with the invariant
 * culture. Methods that take an OleDbConnection use the caller's connection, while the others
 * build their own. getOleDbConnection and closeConnection share the static con field, and
 * quoteName checks a table or column name passed in as a string before it goes into SQL.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Data;

using System.Windows.Forms;

namespace fennoVex.ADO
{
   /// <summary>
   /// The class holds no per-instance state. Its instance methods getAccessadjust, getAccess and
   /// getAccessxu write the same static fields as the static methods, so every caller shares one
   /// set of selected table and column names.
   /// </summary>
   public class database
    {  static string  para0;
       static string para1;
       static string para2;
       static string para3;
       static string para4;
       /// <summary>
       /// Set by getOleDbConnection and closed by closeConnection. Methods that create a local con
       /// or take a con parameter use that one instead of this field.
       /// </summary>
       private static OleDbConnection con;
       private static readonly object log4net;
      /// <summary>
      /// Looks up rows of one of two tables whose two key columns equal the given strings.
      /// </summary>
      public DataSet getAccessadjust(int type,string outdoortemp,string relativetemp)
        {
            // Types 0 and 1 each pick a different table and pair of key columns. Any other type
            // only logs, so the query below runs with whatever para0 to para2 already held; on the
            // very first call these are null and concatenate as empty text.
            switch(type)
            {
                case 0:
                    para0= "内机温度修正系数制冷修正";
                    para1 = "Odoor_DBT";
                    para2 = "I_RelHumid";
                break;
                 case 1:
                     para0= "内机温度修正系数制热修正";
                       para1 = "Odoor_WBT";
                    para2 = "O_RelHumid";
                    break;
                 default: Console.WriteLine("[]getAccessadjustWrong query type:{0}", type); break;
            }
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb; Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
            // Both values go through ? placeholders. OLE DB binds these by position, so
            // outdoortemp must be added before relativetemp, and the @p0 and @p1 names have no
            // effect.
            string strSql = "select * from " + para0 + " where " + para1 + " =? and " + para2 + " =?";

            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            // A null argument is bound as an empty string rather than as a database null.
            adapter.SelectCommand.Parameters.AddWithValue("@p0", outdoortemp ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@p1", relativetemp ?? "");
            DataSet ds = new DataSet();
            // Fill opens the closed connection for the query and closes it again, so no explicit
            // Open or Close is needed here.
            adapter.Fill(ds);

            return ds;
        }
      
      /// <summary>
      /// Queries a caller-named table, checked by quoteName. The numbers are written into the SQL
      /// with the invariant culture, so a decimal always uses a point: 1.5 stays 1.5 rather than
      /// 1,5.
      /// </summary>
      public static DataSet getCorrectionFactor(OleDbConnection con, string tableName, int type, double para1, double para2)
        {
            string sourceField;
            string reference;
            string sql = "";

            switch (type)
            {
                case 1:
                    sourceField= "Height";
                    reference = para2.ToString();
                    // Type 1 compares Height with para1 as a quoted text literal, so para1 = 3
                    // produces Height = '3'. para2 does not appear in this query.
                    sql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT * FROM {0} WHERE " + sourceField + " = '{1}'", quoteName(tableName), para1);
                    break;
                case 2:
                 		  sourceField = "Capacity_Rate";
                    reference = "Odoor_DBT";
                    // Type 2 compares both columns as unquoted numbers. For example, para1 3.0 and
                    // para2 -5 give Capacity_Rate = 3 and Odoor_DBT =-5.
                    sql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT * FROM {0} WHERE " + sourceField + " = {1} and  " + reference + " ={2} ", quoteName(tableName), para1, para2);
                    break;

                  default:
                    // Any other type returns null without touching the database, so callers must
                    // check for null before reading Tables.
                    return null;
            }

            // The adapter uses the caller's connection. Fill opens it only if it is closed, then
            // leaves it in the state it found it.
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, con);
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            return ds;
        }
        
        
        
     
    
     
     
     
     /// <summary>
     /// Only types 1 and 2 set a table, and both filter on PipeType with a single positional
     /// parameter.
     /// </summary>
     public static DataSet getStaticAccessWithTreepleParas(OleDbConnection con, int type, string p1)
        { 
            // This local hides the static field of the same name. An unmatched type leaves it
            // empty and leaves para0 as the previous call set it.
            string para2 = "";
           
            switch (type)
            {
               case 1:
                    para0 = "热回收管长限制条件";
                    para2 = "PipeType";
                  
                    break;
                 case 2:
                   para0 = "低温系统管长限制";
                  para2 = "PipeType";
               

                    break;
            }

            string strSql = "select * from " + para0 + " where " + para2 + " =? ";

            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            // A null p1 is bound as an empty string.
            adapter.SelectCommand.Parameters.AddWithValue("@p1", p1 ?? "");
            DataSet ds = new DataSet();
            adapter.Fill(ds);

            return ds;
        }


		    /// <summary>
		    /// Returns every row of one of two tables chosen by type. Any other type reuses the
		    /// table name left in para0 by the last call.
		    /// </summary>
		    public static DataSet getuser(int type)
        {
            switch (type)
            {

                case 0:
                    para0 = "用户表";
                    break;
                case 1:
                    para0 = "房间类型";
                    break;
            }
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb; Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
            // The format string has no placeholders, so string.Format returns the joined text
            // unchanged and ignores the empty argument.
            string strSql = string.Format("select * from " + para0 , "");

            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            DataSet ds = new DataSet();
            adapter.Fill(ds);

            return ds;
        }



        /// <summary>
        /// Instance method that matches one column against model by equality for types 0 to 12.
        /// Rows are compared as text through a bound parameter.
        /// </summary>
        public  DataSet getAccess(int type,string model)
        {
            switch(type)
            {
                case 0:
                para0 = "内机列表";
                para1 = "内机类型";
                break;
                case 1:
                  para0 = "外机列表";
                para1 = "外机类型";
                break;
                case 2:
                   para0 = "房间类型";
                para1 = "建筑类型及房间名称";
                break;
                case 3:
                    para0 = "内机列表";
                para1 = "内机型号";
                break;
                case 4:
                  para0 = "外机列表";
                para1 = "外机型号";
                break;
                case 5:
                   para0 = "内机列表";
                para1 = "制热量英制";
                break;
                case 6:
                para0 = "内机温度修正系数制冷修正";
                  para1 = "I_RelHumid";
                break;
                case 7:
                para0 = "内机列表compact";
                para1 = "内机类型";
                break;
                 case 8:
                   para0 = "内机列表compact";
                para1 = "内机型号";
                break;
                case 9:
                   para0 = "房间类型";
                para1 = "建筑类型及房间名称英语";
                break;
                case 10:
                para0 = "内机列表compact";
                para1 = "内机类型英语";
                break;
                 case 11:
                   para0 = "内机列表";
                para1 = "客户化";
                break;
                  case 12:
                   para0 = "外机列表";
                para1 = "客户化";
                break;

             
            }
            // A new connection is built on each call; Fill below opens and closes it.
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb; Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
             string strSql = "select * from " + para0 + " where " + para1 + " =?";
            
            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            adapter.SelectCommand.Parameters.AddWithValue("@p0", model ?? "");
            DataSet ds = new DataSet();
            adapter.Fill(ds);
                
            return ds;
        }

       /// <summary>
       /// Reads a whole table named by the caller. quoteName throws ArgumentException for a null or
       /// empty name, or one containing a bracket, before any query runs.
       /// </summary>
       public static DataSet getDataSetFromTable(string tableName)
        {
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb; Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
            string strSql = "select * from " + quoteName(tableName);

            // Logs the final SQL, including the bracketed name, to the console.
            Console.WriteLine("DataBase.GetTable sql:{0}", strSql);
            
            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            DataSet ds = new DataSet();
            adapter.Fill(ds);

            return ds;
        }


        /// <summary>
        /// Selects rows whose chosen numeric column is strictly greater than model. Types 6, 7 and
        /// 8 pick the same table and column as type 1.
        /// </summary>
        public DataSet getAccessxu(int type, double model)
        {
            switch (type)
            {
                case 0:
                    para0 = "内机列表";
                    para1 = "内机类型";
                    break;
                case 1:
                     para0 = "外机列表";
                    para1 = "额定制冷量";
                    break;
                case 2:
                    para0 = "房间类型";
                    para1 = "建筑类型及房间名称";
                    break;
                case 3:
                      para0 = "内机列表";
                    para1 = "内机型号";
                    break;
                case 4:
                   para0 = "外机列表";
                    para1 = "外机型号";
                    break;
                case 5:
                    para0 = "内机列表";
                    para1 = "制冷量英制";
                    break;
                case 6:
                   para0 = "外机列表";
                    para1 = "额定制冷量";
                    break;
                case 7:
                   para0 = "外机列表";
                    para1 = "额定制冷量";
                    break;
                case 8:
                    para0 = "外机列表";
                    para1 = "额定制冷量";
                    break;
                case 9:
                      para0 = "内机列表";
                    para1 = "制热量英制";
                    break;
                case 10:
                    para0 = "内机温度修正系数制冷修正";
                    para1 = "I_RelHumid";
                    break;
                case 11:
                     para0 = "内机列表";
                     para1 = "制冷量国际制";
                    break;
                case 12:
                    para0 = "内机列表";
                    para1 = "制热量国际制";
                    break;
                case 13:
                    para0 = "外机列表compact";
                    para1 = "额定制冷量";
                    break;
                case 14:
                    para0 = "内机列表compact";
                    para1 = "制冷量国际制";
                    break;
                case 15:
                    para0 = "内机列表compact";
                    para1 = "制冷量英制";
                    break;
                case 16:
                    para0 = "内机列表compact";
                    para1 = "制热量国际制";
                    break;
                 case 17:
                    para0 = "内机列表compact";
                     para1 = "制热量英制";
                    break;

            }
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb;Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
            // model is written into the text with the invariant culture rather than bound. For
            // example, 2.5 yields a condition ending in >2.5, and rows equal to 2.5 are excluded.
            string strSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "select * from " + para0 + " where " + para1 + " >{0}" ,     model );
            
            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            DataSet ds = new DataSet();
            adapter.Fill(ds);
                
            return ds;
        }


        /// <summary>
        /// Accepts a name with or without one pair of enclosing brackets and returns it wrapped in
        /// exactly one pair: Rooms and [Rooms] both become [Rooms]. After stripping, a null or
        /// empty name, or one that still holds any bracket, throws ArgumentException, so [] and a]b
        /// are rejected.
        /// </summary>
        private static string quoteName(string name)
        {
            // The Length > 1 test stops a lone [ from being stripped; it then fails the bracket
            // check below.
            if (name != null && name.Length > 1 && name[0] == '[' && name[name.Length - 1] == ']')
            {
                name = name.Substring(1, name.Length - 2);
            }
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '[', ']' }) >= 0)
            {
                throw new ArgumentException("Invalid identifier: " + name);
            }
            return "[" + name + "]";
        }

        /// <summary>
        /// Creates a new, unopened connection, stores it in con and returns it. A later call
        /// replaces the stored reference, so closeConnection acts only on the most recent
        /// connection.
        /// </summary>
        public static OleDbConnection getOleDbConnection()
        {
            con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb;Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
            return con;

        }




        public static void closeConnection()
        {
            // Throws NullReferenceException if getOleDbConnection has never been called, since con
            // is still null.
            con.Close();

        }



        //数据中心静态表查询用
        public static DataSet getStaticAccess(OleDbConnection con, int type, string para)
        {
            // flag marks tables whose rows hold a minimum and a maximum column. For those, the
            // value is parsed as a number and written into the text; for the rest it is bound as a
            // text parameter.
            bool flag = false;
            string p1 = para;
            string p2 = "";

            // An unknown type is logged but not rejected. flag stays false and para0 and para1
            // keep the previous call's names, so the query still runs.
            switch (type)
            {

                case 0:
                    para0 = "内机列表";
                    para1 = "内机类型";
                    break;
                case 1:
                    para0 = "外机列表";
                    para1 = "外机类型";
                    break;
                case 2:
                    para0 = "房间类型";
                    para1 = "建筑类型及房间名称";
                    break;
                case 3:
                    para0 = "内机列表";
                    para1 = "内机型号";
                    break;
                case 4:
                    para0 = "外机列表";
                    para1 = "外机型号";
                    break;
                case 5:
                    para0 = "外机列表";
                    para1 = "标称制冷量";
                    break;
                case 6:
                    flag = true;
                    para0 = "模式转换器上游与分歧管间连接管管径";
                    para1 = "下游内机容量最小值";
                    p2 = "下游内机容量最大值";
                    break;
                case 7:
                    flag = true;
                    para0 = "模式转换器下游与分歧管间连接管管径";
                    para1 = "内机容量最小值";
                    p2 = "内机容量最大值";
                    break;
                case 8:
                    flag = true;
                    para0 = "模式转换器下游与内机间连接管管径";
                    para1 = "内机容量最小值";
                    p2 = "内机容量最大值";
                    break;
                case 9:
                    flag = true;
                    para0 = "内机侧分歧管与内机间连接管管径";
                    para1 = "内机容量最小值";
                    p2 = "内机容量最大值";
                    break;
                case 10:
                    para0 = "外机与第一分歧管间连接管管径";
                    para1 = "外机型号";
                    break;
                case 11:
                    flag = true;
                    para0 = "低温系统分歧管到内机间管路";
                    para1 = "内机制冷量最小值";
                    p2 = "内机制冷量最大值";
                    break;
                 case 12:
                    flag = true;
                    para0 = "低温系统分歧管间管路";
                    para1 = "下游内机制冷量总和最小值";
                    p2 = "下游内机制冷量总和最大值";
                    break;
                  case 13:
                    flag = true;
                    para0 = "低温热泵分歧管";
                    para1 = "下游内机制冷量总和最小值";
                    p2 = "下游内机制冷量总和最大值";
                    break;
                  case 14:
                    flag = true;
                    para0 = "热回收分歧管型号";
                    para1 = "下游内机制冷量总和最小值";
                    p2 = "下游内机制冷量总和最大值";
                    break;
                  case 15:
                    para0 = "模式转换器";
                    para1 = "ModelNumber";
                    break;
                  case 16:
                    para0 = "低温系统冷媒追加";
                    para1 = "液管管径毫米";
                    break;
                  case 17:
                    para0 = "低温系统管长限制";
                    para1 = "PipeType";
                    break;
                 case 18:
                 	   para0 = "外机列表";
                    para1 = "客户化";
                    break;
                 case 19:
                 	   para0 = "内机列表";
                    para1 = "客户化";
                    break;
                 case 20:
                    para0 = "低温热泵分歧管";
                    para1 = "型号";
                    break;
                 case 21:
                    para0 = "模式转换器";
                    para1 = "CustomerModel";
                    break;
                case 22:
                    para0 = "线控器";
                    para1 = "线控器型号";
                    break;
                 case 23:
                    para0 = "线控器";
                    para1 = "客户化";
                    break;
                case 24:
                    para0 = "遥控器";
                    para1 = "遥控器型号";
                    break;
                 case 25:
                    para0 = "遥控器";
                    para1 = "客户化";
                    break;
                  case 26:
                    para0 = "热回收分歧管型号";
                    para1 = "型号";
                    break;
                  case 27:
                    para0 = "低温系统冷媒追加";
                    para1 = "液管管径英寸";
                    break;
                case 28:
                    para0 = "外机列表";
                    para1 = "外机型号";
                    break;

               default:
                    Console.WriteLine("[JalsatoSmart.DAO.DataBase]Unknown query type:" + type);
                    break;
            }

            string strSql = "";

            if (!flag)
            {
                strSql = "select * from " + para0 + " where " + para1 + " =?";
            }
            else
            {
                // para is parsed with the current culture and written back with the invariant one.
                // The range is open below and closed above. For 7.1, a row matches when its
                // minimum is below 7.1 and its maximum is 7.1 or more, so a row 7.1 to 9.0 fails
                // and 5.6 to 7.1 matches. A null or non-numeric para throws here.
                strSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "select * from " + para0 + " where " + para1 + "<{0} and " + p2 + ">={0}", double.Parse(p1));
            }

            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            // Only the equality form contains a ? placeholder, so the parameter is added only in
            // that case.
            if (!flag)
            {
                adapter.SelectCommand.Parameters.AddWithValue("@p1", p1 ?? "");
            }
            DataSet ds = new DataSet();
            adapter.Fill(ds);

            return ds;
        }

       /// <summary>
       /// Static lookup by equality on one column for types 0 to 4. Other types are logged, and the
       /// query uses the names from the previous call.
       /// </summary>
       public static DataSet getAccessinordoor(int type,string model)
       {
            switch (type)
            {
                case 0:
                    para0 = "内机列表";
                    para1 = "内机型号";
                    break;
                case 1:
                    para0 = "外机列表";
                    para1 = "外机型号";
                    break;
                case 2:
                    para0 = "内机列表";
                    para1 = "内机类型英语";
                    break;
                case 3:
                    para0 = "内机列表";
                    para1 = "客户化";
                    break;
                case 4:
                    para0 = "外机列表";
                    para1 = "客户化";
                    break;
                    default:
                    Console.WriteLine("Wrong type:{0}", type);
                    break;
            }
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb; Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
            string strSql = "select * from " + para0 + " where " + para1 + " =?";

            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            adapter.SelectCommand.Parameters.AddWithValue("@p0", model ?? "");
            DataSet ds = new DataSet();
            adapter.Fill(ds);

            return ds;
        }
       
       
       
       
       /// <summary>
       /// Two-value lookup. Types 2 and 3 match p1 and p2 by equality. Type 1 matches p1 on 类型 and
       /// keeps the rows whose minimum and maximum columns bracket p2.
       /// </summary>
       public static DataSet getStaticAccess(OleDbConnection con, int type,string p1,string p2)
        { 
            bool flag = false;
            // These locals hide the static fields of the same name. An unknown type leaves them
            // empty and leaves para0 from the previous call.
            string para3 = "";
            string para4 = "";
            string para5 = "";
            switch (type)
            {
               case 1:
                    flag = true;
                    para0 = "热回收分歧管型号";
                    para3 = "类型";
                    para4 = "下游内机制冷量总和最小值";
                    para5 = "下游内机制冷量总和最大值";
                    break;
                 case 2:
                    para0 = "光伏板选型";
                    para3 = "光伏板型号";
                    para4 = "外机型号";
                    break;
                 case 3:
                    para0 = "光伏板选型";
                    para3 = "光伏板型号";
                    para4 = "客户化";
                    break;

                default:
                    Console.WriteLine("[JalsatoSmart.DAO.DataBase]Unknown query type:" + type);
                    break;
            }

            string strSql = "";

            if (!flag)
            {
                strSql = "select * from " + para0 + " where " + para3 + " =? and  " + para4 + " = ?";
            }
            else
            {
                // In the range form, p1 stays a ? parameter, while p2 is parsed with the current
                // culture and written in with the invariant one. This gives min < p2 and max >=
                // p2, and a null or non-numeric p2 throws.
                strSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "select * from " + para0 + " where " + para3 + " = ? and " + para4 + "<{0} and " + para5 + ">={0}", double.Parse(p2));
            }

            // Logs the SQL text; bound parameter values do not appear in it.
            Console.WriteLine("[JalsatoSmart.DAO.DataBase]Sql:"+strSql);

            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            // p1 is bound first in both forms because its ? comes first in the text. p2 gets a
            // parameter only when the text has a second ? for it.
            adapter.SelectCommand.Parameters.AddWithValue("@p1", p1 ?? "");
            if (!flag)
            {
                adapter.SelectCommand.Parameters.AddWithValue("@p2", p2 ?? "");
            }
            DataSet ds = new DataSet();
            adapter.Fill(ds);

            return ds;
        }



        //热回收系统模块B冷媒追加
       public static DataSet getCoolanBOfHeatRecovery(OleDbConnection con, int ratedCapactiy, double IDU_ODU_Capacity_Ratio, int IDUs)
        {
             // All three values are written into the SQL with the invariant culture. A row matches
             // when RatedCapacity equals ratedCapactiy, the ratio is above its minimum and at or
             // below its maximum, and IDUs is at or above IDUs_Min and below IDUs_Max. For
             // example, ratio 1.3 with IDUs 8 matches a row with ratio 1.0 to 1.3 and IDUs 8 to
             // 16, but not one with IDUs_Max 8.
             string strSql =string.Format(System.Globalization.CultureInfo.InvariantCulture, "select * from 热回收系统模块B冷媒追加 where RatedCapacity = {0} and  IDU_ODU_Capacity_Ratio_Min < {1} and IDU_ODU_Capacity_Ratio_Max >= {1} and IDUs_Min <= {2} and IDUs_Max > {2}",ratedCapactiy,IDU_ODU_Capacity_Ratio,IDUs);
             Console.WriteLine("[JalsatoSmart.DAO.getCoolanBOfHeatRecovery]Sql:"+strSql);
             OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
             DataSet ds = new DataSet();
            adapter.Fill(ds);
            
            return ds;

        }
      



        /// <summary>
        /// Writes coolload into the 房间类型 column named by leixing, for every row whose 建筑类型及房间名称 or
        /// 建筑类型及房间名称英语 equals lie. Blank input and zero updated rows are reported with a message
        /// box.
        /// </summary>
        public static void getcoolLoad(string coolload,string lie,string leixing)
        {


            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb; Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
            // Unlike the query methods, this one opens the connection itself, because
            // ExecuteNonQuery needs an open connection.
            con.Open();
            // A null coolload throws NullReferenceException at Trim, and whitespace-only text
            // counts as empty.
            if (coolload.Trim() == "")
            {
                MessageBox.Show("内容不能为空");
            }
            else
            {
                // The column name goes through quoteName, which throws for an invalid name. The
                // row values go through parameters.
                string strSql = string.Format("update  房间类型 set {0} = ? where 建筑类型及房间名称=? or 建筑类型及房间名称英语=?", quoteName(leixing));
                OleDbCommand cmd = new OleDbCommand(strSql, con);
                cmd.Parameters.AddWithValue("@coolload", coolload);
                cmd.Parameters.AddWithValue("@lie", lie ?? "");
                // lie is bound twice because OLE DB parameters are positional and each ? in the
                // WHERE clause needs its own value. The order coolload, lie, lie matches the text.
                cmd.Parameters.AddWithValue("@lieEnglish", lie ?? "");
                // ExecuteNonQuery returns the number of rows changed; zero means no row's name
                // matched lie.
                if (cmd.ExecuteNonQuery() > 0)
                {

                }
                else
                {
                    MessageBox.Show("写入失败");
                }
                con.Close();
            }
        }





        /// <summary>
        /// 根据类型查找
        /// </summary>
        public static DataSet getmodelRongliang(int type, string para,double cool)
        {

            // Types 0 to 1 and 3 to 8 each pick a type column and a capacity column. Type 2 has no
            // case, so it is logged as unknown and the query reuses the names from the previous
            // call.
            switch (type)
            {

                case 0:
                    para0 = "内机列表";
                    para1 = "内机类型";
                    para2 = "制冷量国际制";
                    break;
                case 1:
                    para0 = "内机列表";
                    para1 = "内机类型英语";
                    para2 = "制冷量国际制";
                    break;
                case 3:
                    para0 = "内机列表";
                    para1 = "内机类型";
                    para2 = "制冷量英制";
                    break;

                case 4:
                    para0 = "内机列表";
                    para1 = "内机类型英语";
                    para2 = "制冷量英制";
                    break;
                case 5:
                     para0 = "内机列表";
                    para1 = "内机类型";
                    para2 = "制热量国际制";
                    break;
                 case 6:
                     para0 = "内机列表";
                    para1 = "内机类型英语";
                    para2 = "制热量国际制";
                    break;
                  case 7:
                    para0 = "内机列表";
                    para1 = "内机类型";
                    para2 = "制热量英制";
                    break;
                 case 8:
                     para0 = "内机列表";
                    para1 = "内机类型英语";
                    para2 = "制热量英制";
                    break;




                default:
                    Console.WriteLine("[JalsatoSmart.DAO.DataBase]Unknown query type:" + type);
                    break;
            }
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=DataBase.mdb; Persist Security Info = False; Jet OLEDB:Database Password = YOUR_DB_PASSWORD");
            // para is matched through a positional parameter, and cool is written in with the
            // invariant culture as a lower bound. For example, type 0, para X and cool 3.6 keep
            // rows whose 内机类型 is X and whose 制冷量国际制 is 3.6 or more.
            string strSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "select * from " + para0 + " where " + para1 + "=? and "+ para2+">={0}",cool);

            OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, con);
            adapter.SelectCommand.Parameters.AddWithValue("@para", para ?? "");
            DataSet ds = new DataSet();
            adapter.Fill(ds);

            return ds;

        }





 



    }

    
}
