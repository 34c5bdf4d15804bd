/*
 * Holds leave encash and carry values for one employee and leave type, and forwards reads and
 * writes to a ClsDALLeaveEncashCarry object made with each instance. GetLeaveEncashCarry is keyed
 * by the company code passed in, not by the CompCode property. UpdateLeaveEncashCarry hands this
 * whole object over, so its fields should be set before the call. Any exception from the data
 * layer is rethrown.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALLeaveEncashCarry
    {
        private string _XMLMastCode;
        private long _MastCode;
        private long _CompCode;
        private long _EmpCode;
        /// <summary>
        /// Stored as an int, while the company and employee codes beside it are long.
        /// </summary>
        private int _LeaveType;
        /// <summary>
        /// Decimal, so fractional day counts such as 1.5 are kept exactly, with no rounding.
        /// </summary>
        private decimal _EncashDays;
        private decimal _CarryDays;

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

        public decimal EncashDays
        {
            get { return _EncashDays; }
            set { _EncashDays = value; }
        }

        public decimal CarryDays
        {
            get { return _CarryDays; }
            set { _CarryDays = value; }
        }

        DAL.ClsDALLeaveEncashCarry ObjClsDALLeaveEncashCarry = new DAL.ClsDALLeaveEncashCarry();

        public DataSet GetLeaveEncashCarry(long CompCode)
        {
            try
            {
                return ObjClsDALLeaveEncashCarry.GetLeaveEncashCarry(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateLeaveEncashCarry()
        {
            try
            {
                return ObjClsDALLeaveEncashCarry.UpdateLeaveEncashCarry(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
