/*
 * Groups one dealer stop's alias, stop instance id and delivery time with two lists of
 * ParentPackage objects, one scanned and one loaded. Both lists start empty and are handed out by
 * reference, so callers add to them directly. Nothing here moves packages between the lists or
 * keeps ShipmentCount in step with them.
 */
using System;
using System.Collections.Generic;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    public class Dealer
    {
        string m_DealerAlias;
        int m_StopDetailInstanceId;
        /// <summary>
        /// The constructor does not set this, so it stays null until the property is assigned.
        /// </summary>
        int? m_freightStagingDeliveryId;
        DateTime m_DeliveryDateTime;
        List<ParentPackage> m_ScannedParentPackages = new List<ParentPackage>();
        List<ParentPackage> m_LoadedParentPackages = new List<ParentPackage>();
        int m_ShipmentCount;

        public Dealer(string DealerAlias, int StopDetailInstanceId, DateTime DeliveryDateTime)
        {
            m_DealerAlias = DealerAlias;
            m_StopDetailInstanceId = StopDetailInstanceId;
            m_DeliveryDateTime = DeliveryDateTime;
        }

        public string DealerAlias { get { return m_DealerAlias; } set { m_DealerAlias = value; } }
        public int StopDetailInstanceId { get { return m_StopDetailInstanceId; } set { m_StopDetailInstanceId = value; } }
        public DateTime DeliveryDateTime { get { return m_DeliveryDateTime; } set { m_DeliveryDateTime = value; } }
        public int ShipmentCount { get { return m_ShipmentCount; } set { m_ShipmentCount = value; } }
        public int? FreightStagingDeliveryId { get { return m_freightStagingDeliveryId; } set { m_freightStagingDeliveryId = value; } }
        /// <summary>
        /// Assigning replaces the list object itself, and assigning null makes later reads return
        /// null.
        /// </summary>
        public List<ParentPackage> ScannedParentPackages { get { return m_ScannedParentPackages; } set { m_ScannedParentPackages = value; } }
        public List<ParentPackage> LoadedParentPackages { get { return m_LoadedParentPackages; } set { m_LoadedParentPackages = value; } }
    }
}
