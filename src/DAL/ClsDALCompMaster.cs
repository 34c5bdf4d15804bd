/*
 * Reads and writes company data and reads edition types through stored procedures, each call
 * building a new SqlDatabase from ClsGlobal.LocalConStr into the shared fields. GetCompany calls
 * GET_CompanyMaster_Unsync for one company code, UpdateCompany sends the company object's
 * XMLMastCode as a single XML parameter to Update_CompanyMaster, and GetEditionType runs
 * GET_EditionType with no parameters. Every method rethrows any exception.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using PayTimeAndroService.BAL;

namespace PayTimeAndroService.DAL
{
    public class ClsDALCompMaster
    {
        Database db;
        DbCommand dbCmd;
        DataSet ds;

        public DataSet GetCompany(long CompCode)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_CompanyMaster_Unsync");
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

        public bool UpdateCompany(ClsBALCompMaster ObjClsBALCompMaster)
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("Update_CompanyMaster");
                dbCmd.CommandTimeout = 0;
                // Only XMLMastCode is read from the company object; its other properties are not
                // sent.
                db.AddInParameter(dbCmd, "@XMLData", DbType.Xml, ObjClsBALCompMaster.XMLMastCode);
                db.ExecuteNonQuery(dbCmd);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetEditionType()
        {
            try
            {
                db = new SqlDatabase(ClsGlobal.LocalConStr);
                dbCmd = db.GetStoredProcCommand("GET_EditionType");
                // 0 turns off the command timeout, so the query may run as long as it needs.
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
