/*
 * Pairs an LPN identifier with the AssetObject entries it holds; a DealerObject keeps these in its
 * LPNs list.
 */
using System.Collections.Generic;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    public class LPNObject
    {
        private string m_LPNId;
        /// <summary>
        /// Starts empty so assets can be added without a null check.
        /// </summary>
        private List<AssetObject> m_Assets = new List<AssetObject>();

        public LPNObject(string LPNId)
        {
            this.m_LPNId = LPNId;
        }

        public string LPNId
        {
            get { return m_LPNId; }
            set { m_LPNId = value; }
        }

        public List<AssetObject> Assets
        {
            get { return m_Assets; }
            set { m_Assets = value; }
        }
    }
}
