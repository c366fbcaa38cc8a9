/*
 * Fills the two imperial outdoor-unit specification tables by running one full-table query for
 * each, and replaces whatever the properties held before.
 */
using VRFCommon;

namespace VRFDataBase
{
    public partial class DBODUSpecificationImperialHelper
    {
        private void GetODUSpecificationImperical()
        {
            string sqlCommand = string.Empty;
            // The loop runs exactly twice: pass 0 loads the VRF table and pass 1 loads the Umatch
            // table, always in that order.
            for (int k = 0; k < 2; k++)
            {
                switch (k)
                {
                    case 0:
                        sqlCommand = "SELECT * from ODUSpecificationImperial";
                        ODUSpecificationImperical_VRF = _dbExecutor.QueryDataTable(sqlCommand);
                        break;
                    case 1:
                        sqlCommand = "SELECT * from ODUSpecification_UmatchImperial";
                        ODUSpecificationImperical_Umatch = _dbExecutor.QueryDataTable(sqlCommand);
                        break;
                }
            }
        }
    }
}
