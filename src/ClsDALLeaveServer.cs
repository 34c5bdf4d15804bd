/*
 * Runs two parameterless stored procedures, Delete_Leave_Tmp and SP_Merge_Leave, each on a new
 * SqlDatabase built from ClsGlobal.LocalConStr. Each method returns true when its procedure
 * finishes and rethrows any failure, so false is never returned.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace PayTimeAndroService
{
    public class ClsDALLeaveServer
    {
        Database db;
        DbCommand dbCmd;
        DataSet ds;

        public bool DeleteLeaveTmp()
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("Delete_Leave_Tmp");
                // 0 removes the command time limit, so a long procedure is not cut off.
                dbCmd.CommandTimeout = 0;
                db.ExecuteNonQuery(dbCmd);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool MergeLeave()
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("SP_Merge_Leave");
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
