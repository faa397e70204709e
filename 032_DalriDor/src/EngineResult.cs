/*
 * One document's result record: a document name, a second name, a fields table and a detectors
 * table. Both tables are created with the object, so a new result can be indexed at once, and the
 * setters can swap in other tables.
 */
namespace DalriDor
{
    public class EngineResult
    {
        private string m_docName;
        public string DocName
        {
            get { return m_docName; }
            set { m_docName = value; }
        }
        private string m_origName;
        public string OrigName
        {
            get { return m_origName; }
            set { m_origName = value; }
        }
        private FieldsList m_fields = new FieldsList();

        public FieldsList Fields
        {
            get { return m_fields; }
            set { m_fields = value; }
        }

        private DetectorsList m_detectors = new DetectorsList();

        public DetectorsList Detectors
        {
            get { return m_detectors; }
            set { m_detectors = value; }
        }
    }
}
