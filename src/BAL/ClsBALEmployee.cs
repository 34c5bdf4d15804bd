/*
 * Carries an employee XML payload and forwards employee reads and writes to a ClsDALEmployee
 * object created with each instance, rethrowing any exception; GetEmployee takes the company code
 * as an argument, while UpdateEmployee passes this object, whose only data is XMLEmpID.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALEmployee
    {
        private string _XMLEmpID;

        public string XMLEmpID
        {
            get { return _XMLEmpID; }
            set { _XMLEmpID = value; }
        }

        DAL.ClsDALEmployee ObjClsDALEmployee = new DAL.ClsDALEmployee();

        public DataSet GetEmployee(long CompCode)
        {
            try
            {
                return ObjClsDALEmployee.GetEmployee(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateEmployee()
        {
            try
            {
                return ObjClsDALEmployee.UpdateEmployee(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
