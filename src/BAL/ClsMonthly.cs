/*
 * Holds a single XML string in XmlStr, with no behaviour of its own.
 */
namespace PayTimeAndroService.BAL
{
    public class ClsMonthly
    {
        private string _XmlStr;

        public string XmlStr
        {
            get { return _XmlStr; }
            set { _XmlStr = value; }
        }


    }
}
