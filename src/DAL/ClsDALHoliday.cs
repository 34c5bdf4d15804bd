/*
 * Reads unsynced holiday rows for a company and writes holiday XML back, both through stored
 * procedures on the database named by ClsGlobal.LocalConStr.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using PayTimeAndroService.BAL;

namespace PayTimeAndroService.DAL
{
    public class ClsDALHoliday
    {
        /// <summary>
        /// Each call replaces these fields, so they hold only the latest call's database and
        /// command.
        /// </summary>
        Database db;
        DbCommand dbCmd;
        DataSet ds;
        DbConnection cn;
        DbTransaction tran;

        public DataSet GetHoliday(long CompCode)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_HolidayMaster_Unsync");
                db.AddInParameter(dbCmd, "@CompCode", DbType.Int64, CompCode);
                // A timeout of 0 lets the command wait with no time limit.
                dbCmd.CommandTimeout = 0;
                ds = new DataSet();
                // The empty DataSet made above is replaced by the one ExecuteDataSet returns.
                ds = db.ExecuteDataSet(dbCmd);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateHoliday(ClsBALHoliday ObjClsBALReport)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("Update_Holiday");
                dbCmd.CommandTimeout = 0;
                db.AddInParameter(dbCmd, "@XMLData", DbType.Xml, ObjClsBALReport.XMLMastCode);
                db.ExecuteNonQuery(dbCmd);
                // Returns true only when the call completes; any error is rethrown, so false is
                // never returned.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
