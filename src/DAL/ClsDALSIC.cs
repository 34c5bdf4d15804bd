/*
 * Reads and saves the SIC value through stored procedures on ClsGlobal.LocalConStr. GetSIC runs
 * GET_SIC with no parameters and returns all its result sets in a DataSet, while SaveSIC passes
 * ClsBALSIC.SIC as a string to Save_SIC. Each call opens a fresh SqlDatabase, sets no command time
 * limit and lets every error propagate.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using PayTimeAndroService.BAL;

namespace PayTimeAndroService.DAL
{
    public class ClsDALSIC
    {
        Database db;
        DbCommand dbCmd;
        DataSet ds;

        public DataSet GetSIC()
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_SIC");
                dbCmd.CommandTimeout = 0;
                ds = new DataSet();
                ds = db.ExecuteDataSet(dbCmd);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool SaveSIC(ClsBALSIC ObjClsBALSIC)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("Save_SIC");
                dbCmd.CommandTimeout = 0;
                db.AddInParameter(dbCmd, "@SIC", DbType.String, ObjClsBALSIC.SIC);
                db.ExecuteNonQuery(dbCmd);
                // Success is only ever signalled as true, and a failure comes back as an
                // exception, never as false.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
