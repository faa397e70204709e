/*
 * Fixed table of seven Field objects, all created in the constructor and looked up by FieldType's
 * GetHashCode; with no setter, callers change the returned Field itself.
 */
namespace DalriDor
{
    public class FieldsList
    {
        private Field[] m_fields = new Field[7];

        public FieldsList()
        {
            for (int i = 0; i < m_fields.Length; i++)
            {
                m_fields[i] = new Field();
            }
        }

        public Field this[FieldType type]
        {
            get
            {
                return m_fields[type.GetHashCode()];
            }
        }
    }
}
