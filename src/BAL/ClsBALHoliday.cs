/*
 * Holds one holiday's values and forwards holiday reads and writes to a ClsDALHoliday object
 * created with each instance. GetHoliday is keyed by the company code argument rather than the
 * CompCode property. UpdateHoliday passes this object itself, so its properties must be filled
 * first. Exceptions from the data layer are rethrown.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALHoliday
    {
        private string _XMLMastCode;
        private long _MastCode;
        private long _CompCode;
        private string _HolidayName;
        /// <summary>
        /// Stays DateTime.MinValue until set, since DateTime is a value type.
        /// </summary>
        private DateTime _HolidayDate;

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

        public string HolidayName
        {
            get { return _HolidayName; }
            set { _HolidayName = value; }
        }

        public DateTime HolidayDate
        {
            get { return _HolidayDate; }
            set { _HolidayDate = value; }
        }

        DAL.ClsDALHoliday ObjClsDALHoliday = new DAL.ClsDALHoliday();

        public DataSet GetHoliday(long CompCode)
        {
            try
            {
                return ObjClsDALHoliday.GetHoliday(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// ClsDALReport.UpdateHoliday also builds one of these with only XMLMastCode set and hands
        /// it to the same data-layer method.
        /// </summary>
        public bool UpdateHoliday()
        {
            try
            {
                return ObjClsDALHoliday.UpdateHoliday(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
