/*
 * Holds one child package's id, part and asset flags, part quantity and preamble as a mutable
 * record, and ParentPackage keeps a list of these. The constructor sets every field, and each
 * property reads or replaces its field directly with no checks.
 */
namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    public class ChildPackage
    {
        string m_childPackageId;
        bool m_isPart;
        int m_partQuantity;
        bool m_isAsset;
        string m_preamble;
        /// <summary>
        /// Values are stored exactly as given, so a null id or a negative quantity is kept
        /// unchanged.
        /// </summary>
        public ChildPackage(string ChildPackageId, bool IsPart, int PartQuantity, bool IsAsset, string preamble)
        {
            m_childPackageId = ChildPackageId;
            m_isPart = IsPart;
            m_partQuantity = PartQuantity;
            m_isAsset = IsAsset;
            m_preamble = preamble;
        }
        public string ChildPackageId { get { return m_childPackageId; } set { m_childPackageId = value; } }
        public bool IsPart { get { return m_isPart; } set { m_isPart = value; } }
        public int PartQuantity { get { return m_partQuantity; } set { m_partQuantity = value; } }
        public bool IsAsset { get { return m_isAsset; } set { m_isAsset = value; } }
        public string Preamble { get { return m_preamble; } set { m_preamble = value; } }

    }
}
