/*
 * Fetches and stores report data through stored procedures on the connection in
 * ClsGlobal.LocalConStr, taking dates, flags and XML from a ClsBALReport object. Each call builds
 * a new SqlDatabase and command in the shared fields, sets an unlimited timeout, adds its
 * parameters and then either returns the DataSet or returns true after a non-query. The holiday
 * methods leave those fields alone and go through DAL.ClsDALHoliday instead. Any exception is
 * rethrown.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace PayTimeAndroService
{
    public class ClsDALReport
    {
        /// <summary>
        /// These fields are overwritten by each call, so two calls running at once on one instance
        /// would share the same command and result fields.
        /// </summary>
        Database db;
        DbCommand dbCmd;
        DataSet ds;

        public DataSet GetDaily(ClsBALReport ObjClsBALReport)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_Daily");
                dbCmd.CommandTimeout = 0;
                // GET_Daily is sent only the date range and FILO, with no @CompCode, unlike
                // GET_Monthly below.
                db.AddInParameter(dbCmd, "@FromDate", DbType.DateTime, ObjClsBALReport.FromDate);
                db.AddInParameter(dbCmd, "@ToDate", DbType.DateTime, ObjClsBALReport.ToDate);
                db.AddInParameter(dbCmd, "@FILO", DbType.Int32, ObjClsBALReport.FILO);
                ds = new DataSet();
                ds = db.ExecuteDataSet(dbCmd);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetMonthly(ClsBALReport ObjClsBALReport)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_Monthly");
                dbCmd.CommandTimeout = 0;
                db.AddInParameter(dbCmd, "@CompCode", DbType.Int64, ObjClsBALReport.CompCode);
                db.AddInParameter(dbCmd, "@FromDate", DbType.DateTime, ObjClsBALReport.FromDate);
                db.AddInParameter(dbCmd, "@ToDate", DbType.DateTime, ObjClsBALReport.ToDate);
                db.AddInParameter(dbCmd, "@FILO", DbType.Int32, ObjClsBALReport.FILO);
                ds = new DataSet();
                ds = db.ExecuteDataSet(dbCmd);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetToday(long CompCode)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_Today");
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

        public bool UpdateToday(ClsBALReport ObjClsBALReport)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("Update_Today");
                dbCmd.CommandTimeout = 0;
                // XmlToday goes in as one DbType.Xml parameter, so the procedure gets the whole
                // payload in a single call.
                db.AddInParameter(dbCmd, "@XMLData", DbType.Xml, ObjClsBALReport.XmlToday);
                db.ExecuteNonQuery(dbCmd);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetHoliday(long CompCode)
        {
            try
            {
                // A fresh DAL holiday object is used so this class reuses that query rather than
                // repeating it.
                return new DAL.ClsDALHoliday().GetHoliday(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateHoliday(ClsBALReport ObjClsBALReport)
        {
            try
            {
                // The DAL update takes a ClsBALHoliday, so XmlHoliday is wrapped in a throwaway
                // one; only XMLMastCode is filled and the other properties keep their defaults.
                BAL.ClsBALHoliday ObjClsBALHoliday = new BAL.ClsBALHoliday();
                ObjClsBALHoliday.XMLMastCode = ObjClsBALReport.XmlHoliday;
                return new DAL.ClsDALHoliday().UpdateHoliday(ObjClsBALHoliday);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetScheduler(ClsBALReport ObjClsBALReport)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                // GET_Scheduler is run with no parameters.
                dbCmd = db.GetStoredProcCommand("GET_Scheduler");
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
    }
}
