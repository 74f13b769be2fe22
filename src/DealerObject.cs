/*
 * Describes one dealer stop as the top of a three-level tree: each DealerObject owns LPNObject
 * entries, which in turn own AssetObject entries. Every property simply reads or writes its field.
 */
using System;
using System.Collections.Generic;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    public class DealerObject
    {
        private string m_DealerAlias;
        private int m_StopDetailInstanceId;
        private DateTime m_DeliveryDateTime;
        /// <summary>
        /// The constructor does not set this, so it is zero until assigned, and nothing here
        /// derives it from the LPNs count.
        /// </summary>
        private int m_ShipmentCount;
        /// <summary>
        /// Starts as an empty list so entries can be added right after construction; the setter can
        /// replace it, even with null.
        /// </summary>
        private List<LPNObject> m_LPNs = new List<LPNObject>();

        public DealerObject(string DealerAlias, int StopDetailInstanceId, DateTime DeliveryDateTime)
        {
            this.m_DealerAlias = DealerAlias;
            this.m_StopDetailInstanceId = StopDetailInstanceId;
            this.m_DeliveryDateTime = DeliveryDateTime;
        }

        public string DealerAlias
        {
            get { return m_DealerAlias; }
            set { m_DealerAlias = value; }
        }

        public int StopDetailInstanceId
        {
            get { return m_StopDetailInstanceId; }
            set { m_StopDetailInstanceId = value; }
        }

        public DateTime DeliveryDateTime
        {
            get { return m_DeliveryDateTime; }
            set { m_DeliveryDateTime = value; }
        }

        public int ShipmentCount
        {
            get { return m_ShipmentCount; }
            set { m_ShipmentCount = value; }
        }

        public List<LPNObject> LPNs
        {
            get { return m_LPNs; }
            set { m_LPNs = value; }
        }
    }
}
