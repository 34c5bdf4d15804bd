/*
 * Reads and updates leave type master data through two stored procedures on the database named by
 * ClsGlobal.LocalConStr. Each method builds a new SqlDatabase and command into instance fields, so
 * concurrent calls on one instance overwrite each other's state.
 */
namespace PayTimeAndroService.DAL
{
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
    using System;
    using System.Data.Common;
    using System.Data;

    public class ClsDALLeaveType
    {
        private Database db;
        private DbCommand dbCmd;
        private DataSet ds;
        private DbConnection cn;
        private DbTransaction tran;

        public DataSet GetLeaveType(long CompCode)
        {
            try
            {
                this.db = new SqlDatabase(ClsGlobal.LocalConStr);
                this.dbCmd = this.db.GetStoredProcCommand("GET_LeaveTypeMaster_Unsync");
                this.db.AddInParameter(this.dbCmd, "@CompCode", DbType.Int64, CompCode);
                // A timeout of zero lets the procedure run with no time limit.
                this.dbCmd.CommandTimeout = 0;
                this.ds = new DataSet();
                this.ds = this.db.ExecuteDataSet(this.dbCmd);
                return this.ds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool UpdateLeaveType(BAL.ClsBALLeaveType ObjClsBALLeaveType)
        {
            try
            {
                this.db = new SqlDatabase(ClsGlobal.LocalConStr);
                this.dbCmd = this.db.GetStoredProcCommand("Update_LeaveTypeMaster");
                this.dbCmd.CommandTimeout = 0;
                // The whole XMLMastCode payload travels as a single DbType.Xml parameter value.
                this.db.AddInParameter(this.dbCmd, "@XMLData", DbType.Xml, ObjClsBALLeaveType.XMLMastCode);
                this.db.ExecuteNonQuery(this.dbCmd);
                // True is returned only after ExecuteNonQuery completes, and failures reach the
                // caller as rethrown exceptions rather than false.
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
