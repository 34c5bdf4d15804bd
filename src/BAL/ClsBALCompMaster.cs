/*
 * Holds one company's codes and name and passes company reads, updates and edition-type lookups to
 * a DAL object created with each instance. Reads return the DataSet the DAL produces. Exceptions
 * from the DAL are caught and rethrown unchanged in type.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALCompMaster
    {
        private string _XMLMastCode;
        public string XMLMastCode
        {
            get { return _XMLMastCode; }
            set { _XMLMastCode = value; }
        }

        private long _MastCode;
        public long MastCode
        {
            get { return _MastCode; }
            set { _MastCode = value; }
        }

        private long _CompCode;
        public long CompCode
        {
            get { return _CompCode; }
            set { _CompCode = value; }
        }

        private string _CompName;
        public string CompName
        {
            get { return _CompName; }
            set { _CompName = value; }
        }

        /// <summary>
        /// A single DAL instance is created per BAL object and shared by all three methods.
        /// </summary>
        private DAL.ClsDALCompMaster ObjClsDALCompMaster = new DAL.ClsDALCompMaster();

        /// <summary>
        /// The CompCode argument is what reaches the DAL; the CompCode property is not read here.
        /// </summary>
        public DataSet GetCompany(long CompCode)
        {
            try
            {
                return ObjClsDALCompMaster.GetCompany(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateCompany()
        {
            try
            {
                // The whole object is handed over, so the DAL sees whatever property values are
                // set at the moment of the call; set them first.
                ObjClsDALCompMaster.UpdateCompany(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetEditionType()
        {
            try
            {
                return ObjClsDALCompMaster.GetEditionType();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
