/*
 * Declares private fields for an Enterprise Library database, a command, a data set, a connection
 * and a transaction.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace PayTimeAndroService
{
    public class ClsDALEmployeeServer
    {
        Database db;
        DbCommand dbCmd;
        DataSet ds;
        DbConnection cn;
        DbTransaction tran;
     
    }

}
