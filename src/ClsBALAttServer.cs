/*
 * Forwards a merge request to a ClsDALAttServer object created with each instance, which runs
 * SP_Merge_AttCorrection; a successful call returns true and failures come back as exceptions.
 */
using System;
using System.Data;

namespace PayTimeAndroService
{
    public class ClsBALAttServer
    {
        private long _CompCode;

        public long CompCode
        {
            get { return _CompCode; }
            set { _CompCode = value; }
        }

        ClsDALAttServer ObjClsDALAttServer = new ClsDALAttServer();

        public bool MergeAtt()
        {
            try
            {
                return ObjClsDALAttServer.MergeAtt();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
