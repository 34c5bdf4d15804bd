/*
 * Writes, reads, merges and bulk-updates log rows through stored procedures using Enterprise
 * Library's SqlDatabase. Each method builds a fresh database and command into shared instance
 * fields, so one call's objects are replaced by the next call's. Most methods use LocalConStr;
 * MergeAndroLogsTmp uses ServiceConStr. Every boolean method returns true on success and rethrows
 * on failure, so false is never returned.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace PayTimeAndroService
{
    public class ClsDALErrorLog
    {
        /// <summary>
        /// db and dbCmd are reassigned at the start of every method rather than passed around.
        /// </summary>
        Database db = null;
        System.Data.Common.DbCommand dbCmd = null;
        DataSet ds;
        System.Data.Common.DbConnection cn;
        System.Data.Common.DbTransaction tran;

        //Save New Error
         public Boolean OnSave(ClsBALErrorLog ObjClsBALErrorLog)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                //open cmd
                dbCmd = db.GetStoredProcCommand("OnSave_TblAndroLogs");
                // A CommandTimeout of 0 makes ADO.NET wait with no time limit.
                dbCmd.CommandTimeout = 0;
                //add parameter
                db.AddInParameter(dbCmd, "MastCode", DbType.Int64, ObjClsBALErrorLog.MastCode);
                // OnSave keys the row by MastCode, while GetAll filters by CompCode.
                db.AddInParameter(dbCmd, "ErrorMsg", DbType.String, ObjClsBALErrorLog.ErrorMsg);
                db.AddInParameter(dbCmd, "SyncDuration", DbType.String, ObjClsBALErrorLog.SyncDuration);
                                //execune sp
                db.ExecuteNonQuery(dbCmd);
                // Reached only after ExecuteNonQuery completes; any exception skips it and is
                // rethrown.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Get All Errors
        public DataSet GetAll(ClsBALErrorLog ObjClsBALErrorLog)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                //open cmd
                dbCmd = db.GetStoredProcCommand("GetAll_TblAndroLogs");
                //add parameter
                dbCmd.CommandTimeout = 0;
                db.AddInParameter(dbCmd, "CompCode", DbType.Int64, ObjClsBALErrorLog.CompCode);
                //execune sp
                ds = new DataSet();
                // ExecuteDataSet returns its own DataSet, which replaces the empty one created
                // just above.
                ds = db.ExecuteDataSet(dbCmd);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //Merge Android Logs
         public Boolean MergeAndroLogsTmp(Int64 CompCode)
         {
             try
             {
                 // The merge runs against ServiceConStr, a different connection string from the
                 // local one used elsewhere.
                 db = new SqlDatabase(ClsGlobal.ServiceConStr);
                 dbCmd = db.GetStoredProcCommand("SP_Merge_TblAndroLogs");
                 db.AddInParameter(dbCmd, "@CompCode", DbType.Int64, CompCode);
                 dbCmd.CommandTimeout = 0;
                 db.ExecuteNonQuery(dbCmd);
                 return true;
             }
             catch (Exception ex)
             {
                 throw ex;
             }
         }


         
         //Update Android Logs
         public Boolean UpdateAndroLogs(ClsBALErrorLog ObjClsBALErrorLog)
         {
             try
             {
                 // The whole batch travels as one Xml-typed parameter from XmlAndorLogs, so the
                 // procedure receives all rows in a single call.
                 db = new SqlDatabase(ClsGlobal.LocalConStr);
                 //open cmd
                 dbCmd = db.GetStoredProcCommand("Update_TblAndroLogs");
                 dbCmd.CommandTimeout = 0;
                 //add parameter
                 db.AddInParameter(dbCmd, "@XMLData", DbType.Xml, ObjClsBALErrorLog.XmlAndorLogs);
                 //execune sp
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
