/*
 * Loads and saves a single SIC record with company details through a ClsDALSIC object created with
 * each instance. GetSIC returns nothing: it copies the first row of the first table into this
 * object's properties, so callers read the properties after the call. SaveSIC passes this object
 * itself to the data layer. Exceptions are rethrown.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALSIC
    {
        private string _SIC;
        private string _CompName;
        private string _CompAddress;
        private string _CompContact;
        private string _CompEmailID;
        private string _LicenseType;

        public string SIC
        {
            get { return _SIC; }
            set { _SIC = value; }
        }

        public string CompName
        {
            get { return _CompName; }
            set { _CompName = value; }
        }

        public string CompAddress
        {
            get { return _CompAddress; }
            set { _CompAddress = value; }
        }

        public string CompContact
        {
            get { return _CompContact; }
            set { _CompContact = value; }
        }

        public string CompEmailID
        {
            get { return _CompEmailID; }
            set { _CompEmailID = value; }
        }

        public string LicenseType
        {
            get { return _LicenseType; }
            set { _LicenseType = value; }
        }

        DAL.ClsDALSIC ObjClsDALSIC = new DAL.ClsDALSIC();

        public void GetSIC()
        {
            try
            {
                DataSet Ds = ObjClsDALSIC.GetSIC();

                // With no DataSet, no table or no row, the method returns and the properties keep
                // whatever values they held before the call.
                if (Ds != null && Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
                {
                    DataRow Dr = Ds.Tables[0].Rows[0];
                    // Convert.ToString turns a DBNull column into an empty string, so a NULL value
                    // never sets a property to null.
                    SIC = Convert.ToString(Dr["SIC"]);
                    CompName = Convert.ToString(Dr["CompName"]);
                    CompAddress = Convert.ToString(Dr["CompAddress"]);
                    CompContact = Convert.ToString(Dr["CompContact"]);
                    CompEmailID = Convert.ToString(Dr["CompEmailID"]);
                    LicenseType = Convert.ToString(Dr["LicenseType"]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool SaveSIC()
        {
            try
            {
                return ObjClsDALSIC.SaveSIC(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
