/*
 * Forwards two steps to a ClsDALLeaveServer object created with each instance: DeleteLeaveTmp runs
 * Delete_Leave_Tmp and MergeLeave runs SP_Merge_Leave. Each returns true on success and rethrows
 * any exception.
 */
using System;
using System.Data;

namespace PayTimeAndroService
{
    public class ClsBALLeaveServer
    {
        ClsDALLeaveServer ObjClsDALLeaveServer = new ClsDALLeaveServer();

        public bool DeleteLeaveTmp()
        {
            try
            {
                return ObjClsDALLeaveServer.DeleteLeaveTmp();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool MergeLeave()
        {
            try
            {
                return ObjClsDALLeaveServer.MergeLeave();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
