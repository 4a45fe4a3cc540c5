/*
 * Pairs a file name with a rule for copying it: always, only on a 32-bit or a 64-bit system, or
 * only if the file is present. Both values are set once in the constructor and are read-only
 * afterwards.
 */
namespace XCAPISystem
{
    public class FileListInfo
    {
        public enum Attribute : uint
        {
            // Copy unconditionally
            Always = 0,
            AlwaysOn32Bit,
            AlwaysOn64Bit,
            // Use only if available
            OnlyIfAvailable
        };

        public FileListInfo(string Name, Attribute Attr)
        {
            // The name is stored as given, and null is not rejected here.
            m_Name = Name;
            m_Attribute = Attr;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }
        public Attribute ListAttribute
        {
            get
            {
                return m_Attribute;
            }
        }

        // Private data
        private string m_Name;
        private Attribute m_Attribute;
    }
}
