/*
 * Invokes the service's non-public static generic ConvertDataTable through reflection for
 * ClsBALEmployeeServer. It checks that rows become objects in row order, with values matched by
 * column name and a null photo left null.
 */
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Xunit;

namespace PayTimeAndroService.Tests
{
    public class EmployeePayloadTests
    {
        [Fact]
        public void RowsBecomeEmployeePayloadsWithThePhotoOnlyWhereThereIsOne()
        {
            DataTable Dt = new DataTable();
            Dt.Columns.Add("EmpID", typeof(string));
            Dt.Columns.Add("EmpPhoto", typeof(byte[]));
            Dt.Columns.Add("IsAndroUser", typeof(int));
            Dt.Rows.Add("E1", new byte[] { 1, 2, 3 }, 1);
            // A null passed to Rows.Add is stored as DBNull, which must come out as a null
            // EmpPhoto, not an empty array.
            Dt.Rows.Add("E2", null, 0);

            MethodInfo Convert = typeof(PayTimeAndroService).GetMethod("ConvertDataTable", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(typeof(ClsBALEmployeeServer));
            List<ClsBALEmployeeServer> Payload = (List<ClsBALEmployeeServer>)Convert.Invoke(null, new object[] { Dt });

            Assert.Equal(new[] { "E1", "E2" }, new[] { Payload[0].EmpID, Payload[1].EmpID });
            Assert.Equal(new byte[] { 1, 2, 3 }, Payload[0].EmpPhoto);
            Assert.Null(Payload[1].EmpPhoto);
            Assert.Equal(1, Payload[0].IsAndroUser);
        }
    }
}
