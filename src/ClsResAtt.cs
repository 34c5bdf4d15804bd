/*
 * Plain holder for two XML strings, one per table, with no behaviour of its own.
 */
namespace PayTimeAndroService
{
    public class ClsResAtt
    {
        private string _XmlTable0;
        private string _XmlTable1;

        public string XmlTable0
        {
            get { return _XmlTable0; }
            set { _XmlTable0 = value; }
        }

        public string XmlTable1
        {
            get { return _XmlTable1; }
            set { _XmlTable1 = value; }
        }
    }
}
