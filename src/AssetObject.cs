/*
 * Holds one asset entry from an LPNObject's Assets list: an identifier, a part flag and a count,
 * all freely settable.
 */
namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    public class AssetObject
    {
        private string m_AssetId;
        private bool m_IsPart;
        private int m_PartQuantity;

        /// <summary>
        /// Stores the values as given, with no checks, so PartQuantity is kept even when IsPart is
        /// false.
        /// </summary>
        public AssetObject(string AssetId, bool IsPart, int PartQuantity)
        {
            this.m_AssetId = AssetId;
            this.m_IsPart = IsPart;
            this.m_PartQuantity = PartQuantity;
        }

        public string AssetId
        {
            get { return m_AssetId; }
            set { m_AssetId = value; }
        }

        public bool IsPart
        {
            get { return m_IsPart; }
            set { m_IsPart = value; }
        }

        public int PartQuantity
        {
            get { return m_PartQuantity; }
            set { m_PartQuantity = value; }
        }
    }
}
