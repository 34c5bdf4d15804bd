/*
 * Holds one leave application, with its dates, reasons, status and pay flags, and forwards reads
 * and writes to a ClsDALOnDuty object made with each instance. The methods are named GetLLeave and
 * UpdateLLeave and call methods of the same names on that object. GetLLeave is keyed by the
 * company code argument rather than the CompCode property, and UpdateLLeave passes this object
 * itself. Exceptions from the data layer are rethrown.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALOnDuty
    {
        private string _XMLMastCode;
        private long _MastCode;
        private long _CompCode;
        private long _EmpCode;
        private int _LeaveType;
        /// <summary>
        /// Neither date is checked against the other here; both stay DateTime.MinValue until set.
        /// </summary>
        private DateTime _FromDate;
        private DateTime _ToDate;
        private string _ApplyReason;
        /// <summary>
        /// Free text; this class enforces no set of allowed values.
        /// </summary>
        private string _Status;
        private string _ApprovalReason;
        private bool _LeavePaid;
        /// <summary>
        /// Only a flag; this class derives no day count from it or from the dates.
        /// </summary>
        private bool _IsHalfLeave;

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

        public long EmpCode
        {
            get { return _EmpCode; }
            set { _EmpCode = value; }
        }

        public int LeaveType
        {
            get { return _LeaveType; }
            set { _LeaveType = value; }
        }

        public DateTime FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }

        public DateTime ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }

        public string ApplyReason
        {
            get { return _ApplyReason; }
            set { _ApplyReason = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string ApprovalReason
        {
            get { return _ApprovalReason; }
            set { _ApprovalReason = value; }
        }

        public bool LeavePaid
        {
            get { return _LeavePaid; }
            set { _LeavePaid = value; }
        }

        public bool IsHalfLeave
        {
            get { return _IsHalfLeave; }
            set { _IsHalfLeave = value; }
        }

        DAL.ClsDALOnDuty ObjClsDALOnDuty = new DAL.ClsDALOnDuty();

        public DataSet GetLLeave(long CompCode)
        {
            try
            {
                return ObjClsDALOnDuty.GetLLeave(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateLLeave()
        {
            try
            {
                return ObjClsDALOnDuty.UpdateLLeave(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
