/*
 * Holds one leave type's names and codes and forwards leave-type reads and writes to a
 * ClsDALLeaveType object created with each instance. GetLeaveType is keyed by the company code
 * passed as an argument. UpdateLeaveType passes this object itself, so its properties must be
 * filled first. Exceptions from the data layer are rethrown.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALLeaveType
    {
        private string _XMLMastCode;
        private long _MastCode;
        private long _CompCode;
        private string _LeaveName;
        /// <summary>
        /// Kept apart from LeaveName; this class neither links the two nor checks their length.
        /// </summary>
        private string _LeaveShortName;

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

        public string LeaveName
        {
            get { return _LeaveName; }
            set { _LeaveName = value; }
        }

        public string LeaveShortName
        {
            get { return _LeaveShortName; }
            set { _LeaveShortName = value; }
        }

        /// <summary>
        /// Created per instance and shared by both methods below.
        /// </summary>
        DAL.ClsDALLeaveType ObjClsDALLeaveType = new DAL.ClsDALLeaveType();

        public DataSet GetLeaveType(long CompCode)
        {
            try
            {
                return ObjClsDALLeaveType.GetLeaveType(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateLeaveType()
        {
            try
            {
                return ObjClsDALLeaveType.UpdateLeaveType(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
