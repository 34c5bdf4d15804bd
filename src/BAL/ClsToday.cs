/*
 * Plain holder for one punch: the employee and company codes and the punch time.
 */
using System;

namespace PayTimeAndroService.BAL
{
    public class ClsToday
    {
        private long _EmpCode;
        private long _CompCode;
        /// <summary>
        /// Stays DateTime.MinValue until set, as DateTime is a value type.
        /// </summary>
        private DateTime _PunchTime;

        public long EmpCode
        {
            get { return _EmpCode; }
            set { _EmpCode = value; }
        }

        public long CompCode
        {
            get { return _CompCode; }
            set { _CompCode = value; }
        }

        public DateTime PunchTime
        {
            get { return _PunchTime; }
            set { _PunchTime = value; }
        }
    }
}
