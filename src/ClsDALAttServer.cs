/*
 * Runs the SP_Merge_AttCorrection stored procedure with no parameters on the connection string in
 * ClsGlobal.LocalConStr, returns true once it completes and rethrows any exception.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace PayTimeAndroService
{
    public class ClsDALAttServer
    {
        Database db;
        DbCommand dbCmd;
        DataSet ds;

        public bool MergeAtt()
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("SP_Merge_AttCorrection");
                // A timeout of 0 lets the merge run with no time limit.
                dbCmd.CommandTimeout = 0;
                db.ExecuteNonQuery(dbCmd);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
