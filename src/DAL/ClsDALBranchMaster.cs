/*
 * Reads and writes branch data through stored procedures and runs arbitrary SQL text, each call
 * building a new SqlDatabase from ClsGlobal.LocalConStr into the shared fields. GetBranch calls
 * GET_BranchMaster_Unsync for one company code. UpdateBranch sends the branch object's XMLMastCode
 * as a single XML parameter to Update_BranchMaster. ExecuteScaler returns the first column of the
 * first row as a string, and ExecuteScript runs a multi-batch script.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using PayTimeAndroService.BAL;

namespace PayTimeAndroService.DAL
{
    public class ClsDALBranchMaster
    {
        Database db;
        DbCommand dbCmd;
        DataSet ds;

        public DataSet GetBranch(long CompCode)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_BranchMaster_Unsync");
                dbCmd.CommandTimeout = 0;
                db.AddInParameter(dbCmd, "@CompCode", DbType.Int64, CompCode);
                ds = new DataSet();
                ds = db.ExecuteDataSet(dbCmd);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateBranch(ClsBALBranchMaster ObjClsBALBranchMaster)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("Update_BranchMaster");
                dbCmd.CommandTimeout = 0;
                db.AddInParameter(dbCmd, "@XMLData", DbType.Xml, ObjClsBALBranchMaster.XMLMastCode);
                db.ExecuteNonQuery(dbCmd);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string ExecuteScaler(string Query)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetSqlStringCommand(Query);
                dbCmd.CommandTimeout = 0;
                // Convert.ToString turns a null or DBNull result into an empty string, so "no row"
                // and "NULL value" both come back as an empty string.
                return Convert.ToString(db.ExecuteScalar(dbCmd));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Run the script batch by batch, split on GO lines; a failed batch does not stop the next ones
        public bool ExecuteScript(string Script)
        {
            try
            {
                // Holds only the first batch failure; later ones are dropped, and it is thrown
                // only after every batch has been tried.
                Exception BatchError = null;
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                // Multiline lets ^ and $ match at each line, so a line holding only GO, in any
                // case and with optional spaces, is a separator; for example "A\nGO\nB" splits
                // into "A\n" and "\nB", while a GO inside a longer line does not split.
                foreach (string Batch in Regex.Split(Script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    try
                    {
                        // Whitespace-only pieces, such as the text after a final GO, are skipped
                        // rather than sent.
                        if (Batch.Trim() != "")
                        {
                            dbCmd = db.GetSqlStringCommand(Batch);
                            dbCmd.CommandTimeout = 0;
                            db.ExecuteNonQuery(dbCmd);
                        }
                    }
                    catch (Exception ex)
                    {
                        BatchError = BatchError ?? ex;
                    }
                }
                if (BatchError != null)
                {
                    // Callers therefore see either true or the first batch's exception, even when
                    // later batches succeeded.
                    throw BatchError;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
