/*
 * Runs two stored procedures against the database named by ClsGlobal.LocalConStr.
 * GetLeaveEncashCarry sends a company code to GET_LeaveEncashCarry_Unsync and returns its result
 * sets as a DataSet, and UpdateLeaveEncashCarry passes the XML in XMLMastCode to
 * Update_LeaveEncashCarry. Each call rebuilds the database and command in the instance fields, so
 * no state carries from one call to the next.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using PayTimeAndroService.BAL;

namespace PayTimeAndroService.DAL
{
    public class ClsDALLeaveEncashCarry
    {
        Database db;
        DbCommand dbCmd;
        DataSet ds;

        public DataSet GetLeaveEncashCarry(long CompCode)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_LeaveEncashCarry_Unsync");
                // A CommandTimeout of 0 means no time limit, so a slow procedure blocks the caller
                // rather than timing out.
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

        public bool UpdateLeaveEncashCarry(ClsBALLeaveEncashCarry ObjClsBALLeaveEncashCarry)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("Update_LeaveEncashCarry");
                dbCmd.CommandTimeout = 0;
                db.AddInParameter(dbCmd, "@XMLData", DbType.Xml, ObjClsBALLeaveEncashCarry.XMLMastCode);
                db.ExecuteNonQuery(dbCmd);
                // The method never returns false: it returns true once the procedure completes,
                // and any failure reaches the caller as an exception.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
