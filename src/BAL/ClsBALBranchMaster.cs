/*
 * Holds one branch's values and passes branch reads and writes straight to a ClsDALBranchMaster
 * object created with each instance. GetBranch is keyed by the company code passed in, not by the
 * CompCode property. UpdateBranch hands this whole object over, so XMLMastCode must be set before
 * the call. ExecuteScaler and ExecuteScript forward raw SQL text as given, and every method
 * rethrows any exception from the data layer.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALBranchMaster
    {
        private string _XMLMastCode;
        private long _MastCode;
        private long _CompCode;
        private string _BranchName;

        public string XMLMastCode
        {
            get { return _XMLMastCode; }
            set { _XMLMastCode = value; }
        }

        public long MastCode
        {
            get { return _MastCode; }
            set { _MastCode = value; }
        }

        public long CompCode
        {
            get { return _CompCode; }
            set { _CompCode = value; }
        }

        public string BranchName
        {
            get { return _BranchName; }
            set { _BranchName = value; }
        }

        /// <summary>
        /// Created once per instance; the data-layer object builds a new SqlDatabase on every call,
        /// so no connection is held here between calls.
        /// </summary>
        DAL.ClsDALBranchMaster ObjClsDALBranchMaster = new DAL.ClsDALBranchMaster();

        public DataSet GetBranch(long CompCode)
        {
            try
            {
                return ObjClsDALBranchMaster.GetBranch(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Of this object's properties, the data layer reads only XMLMastCode.
        /// </summary>
        public bool UpdateBranch()
        {
            try
            {
                return ObjClsDALBranchMaster.UpdateBranch(this);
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
                return ObjClsDALBranchMaster.ExecuteScaler(Query);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool ExecuteScript(string Script)
        {
            try
            {
                return ObjClsDALBranchMaster.ExecuteScript(Script);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
