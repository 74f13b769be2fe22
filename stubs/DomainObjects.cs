// Stand-in for the Matrix server's documents (Elsazo.MatrixMobile.CF.DomainObjects): plain
// XmlSerializer classes holding only the members the handheld program and the stand-in server use.
using System;
using System.Collections.Generic;

namespace Elsazo.MatrixMobile.CF.DomainObjects
{
    public class Trip
    {
        public int TRIP_INSTANCE_ID { get; set; }
        public string ROUTE_ID_NUMBER { get; set; }
        public string CONVEYANCE_ID_NUMBER { get; set; }
        public string ROUTE_MGR1_NAME { get; set; }
        public DateTime SCHED_START_DATETIME { get; set; }
        public TripInstanceAttribute[] ATTRIBUTES { get; set; }
        public Stop[] STOPS { get; set; }
    }

    public class Stop
    {
        public int STOP_DETAIL_INSTANCE_ID { get; set; }
        public string LOCATION_ALIAS { get; set; }
        public int ENTITY_TYPE_ID { get; set; }
        public DateTime SCHED_ARRV_DATETIME { get; set; }
    }

    public class TripInstanceAttribute
    {
        public int TRIP_ATTRIBUTE_TYPE_ID { get; set; }
        public string CODE_VALUE { get; set; }
    }

    public class BusinessUnit
    {
        public int BUSINESS_UNIT_ID { get; set; }
        public string DESCRIPTION { get; set; }
    }

    public class CustomerName
    {
        public int CUSTOMER_ID { get; set; }
        public string CUSTOMER_NAME { get; set; }
    }

    /// <summary>
    /// Type ids of the configuration attributes whose children the handheld reads.
    /// </summary>
    public class ConfigurationAttributeTypeValue
    {
        public const int HHC_CONV_VALIDATION_COLLECTION = 301;
        public const int HHC_CONV_VALIDATION_ENABLED = 302;
        public const int HHC_CONV_VALIDATION_PREAMBLE = 303;
        public const int HHC_CONV_VALIDATION_PREAMBLE_LENGTH = 304;
        public const int DEALER_VALIDATION_ACTION = 305;
        public const int CHECK_DIGIT_IGNORE_CHECK_DIGIT = 306;
        public const int CONVEYANCE_PREAMBLE = 307;
    }

    public class ConfigurationProcessingAttributeValue
    {
        public int CONFIGURATION_ATTRIBUTE_TYPE_ID { get; set; }
        public string VALUE { get; set; }
        public List<ConfigurationProcessingAttributeValue> ChildAttributeValues { get; set; } = new List<ConfigurationProcessingAttributeValue>();

        /// <summary>
        /// The VALUE of the first child of the given type, or null.
        /// </summary>
        public string ChildValue(int typeId)
        {
            foreach (ConfigurationProcessingAttributeValue child in ChildAttributeValues)
            {
                if (child.CONFIGURATION_ATTRIBUTE_TYPE_ID == typeId) return child.VALUE;
            }
            return null;
        }
    }

    public class AdHocShipmentConsolidationConfigDataDoc
    {
        public AdHocShipmentConsolidationConfigResponse ConfigResponse { get; set; }
    }

    public class AdHocShipmentConsolidationConfigResponse
    {
        public bool ALLOW_PACKING { get; set; }
        public bool ALLOW_PACKING_UNRELEASE { get; set; }
        public bool ALLOW_UNPACKED_PACKAGES { get; set; }
        public string CONTAINER_PREAMBLE { get; set; }
        public int CONTAINER_PREAMBLE_LENGTH { get; set; }
        public bool CONTAINER_PREAMBLE_USES_CHECK_DIGIT { get; set; }
        public bool CONTAINER_PREAMBLE_IGNORE_CHECK_DIGIT { get; set; }
        public string DEALER_PREAMBLE { get; set; }
        public string LPN_PREAMBLE { get; set; }
        public string PART_PREAMBLE { get; set; }
        public string PIECE_COUNT_METHOD { get; set; }
        public int LPN_MIN_LENGTH { get; set; }
        public int LPN_MAX_LENGTH { get; set; }
        public string USING_PARTS { get; set; }
        public string DEALER_SCAN_SELECTION_METHOD { get; set; }
        public int DEALER_SCAN_LPN_START { get; set; }
        public int DEALER_SCAN_LPN_LENGTH { get; set; }
        public int DEALER_SCAN_MASTER_LABEL_START { get; set; }
        public int DEALER_SCAN_MASTER_LABEL_LENGTH { get; set; }
        public string MASTER_LABEL_PREAMBLE { get; set; }
        public int MASTER_LABEL_MIN_LENGTH { get; set; }
        public int MASTER_LABEL_MAX_LENGTH { get; set; }
        public string SCAN_HIERARCHY { get; set; }
        public bool STOP_COUNT_VALIDATION { get; set; }
        public bool REVERSE_DEALERS { get; set; }
        public string STOP_PREAMBLE { get; set; }
        public string TRIP_PREAMBLE { get; set; }
        public string TOTE_ASSET_PREAMBLE { get; set; }
        public string CAGE_ASSET_PREAMBLE { get; set; }
        public string LPN_DEALER_VALIDATION_PREAMBLES { get; set; }
        public string MASTER_LABEL_DEALER_VALIDATION_PREAMBLES { get; set; }
        public string DEALER_VALIDATION_EXCLUSION_EXPRESSION { get; set; }
        public ConfigurationProcessingAttributeValue DEALER_VALIDATION_EXCLUSION_EXPRESSION_MANUAL_ENTRY { get; set; }
        public string PART_QUANTITY_ASSIGNMENT { get; set; }
        public bool REASSIGN_FREIGHT { get; set; }
        public List<string> CHECK_DIGIT { get; set; }
        public List<ConfigurationProcessingAttributeValue> CHECK_DIGIT_VALUE_LIST { get; set; }
        public bool CONVEYANCE_VALIDATION { get; set; }
        public ConfigurationProcessingAttributeValue CONVEYANCE_VALIDATION_MANUAL_ENTRY { get; set; }

        public string DEALER_VALIDATION_EXCLUSION_EXPRESSION_DEALER_VALIDATION_ACTION(ConfigurationProcessingAttributeValue manualEntry)
        {
            return manualEntry == null ? null : manualEntry.ChildValue(ConfigurationAttributeTypeValue.DEALER_VALIDATION_ACTION);
        }

        public bool CHECK_DIGIT_IGNORE_CHECK_DIGIT(ConfigurationProcessingAttributeValue value)
        {
            return value.ChildValue(ConfigurationAttributeTypeValue.CHECK_DIGIT_IGNORE_CHECK_DIGIT) == "true";
        }

        public string CONVEYANCE_VALIDATION_CONVEYANCE_PREAMBLE(ConfigurationProcessingAttributeValue value)
        {
            return value.ChildValue(ConfigurationAttributeTypeValue.CONVEYANCE_PREAMBLE);
        }
    }

    public class AdHocShipmentLoadedDoc
    {
        public int BUSINESS_UNIT_ID { get; set; }
        public int TRIP_INSTANCE_ID { get; set; }
        public int STOP_DETAIL_INSTANCE_ID { get; set; }
        public DateTime LOADED_DATETIME { get; set; }
        public string AUTHOR { get; set; }
        public string HANDHELD_EQUIPMENT_ID { get; set; }
        public AdHocShipment SHIPMENT { get; set; }
    }

    public class AdHocShipment
    {
        public int BUSINESS_UNIT_ID { get; set; }
        public int CUSTOMER_ID { get; set; }
        public DateTime SHIP_DATETIME { get; set; }
        public DateTime DELIVERY_DATETIME { get; set; }
        public string SHIPFROM_ALIAS { get; set; }
        public string SHIPTO_ALIAS { get; set; }
        public string AUTHOR { get; set; }
        public AdHocPart[] Parts { get; set; }
        public AdHocPackage[] PACKAGES { get; set; }
    }

    public class AdHocPart
    {
        public string PART_NUMBER { get; set; }
        public int QUANTITY { get; set; }
    }

    public class AdHocPackage
    {
        public string PACKAGE_LABEL { get; set; }
        public string PARENT_PACKAGE_LABEL { get; set; }
        public int PACKAGE_TYPE_ID { get; set; }
        public string CONTAINER_TYPE { get; set; }
        public AdHocPackageDetail[] Details { get; set; }
    }

    public class AdHocPackageDetail
    {
        public string PART_NUMBER { get; set; }
        public int QUANTITY { get; set; }
    }

    public class FreightStagingInitiateDoc
    {
        public string AUTHOR { get; set; }
        public int BUSINESS_UNIT_ID { get; set; }
        public int CUSTOMER_ID { get; set; }
        public string HANDHELD_EQUIPMENT_ID { get; set; }
        public string SHIPFROM_ALIAS { get; set; }
        public int STOP_DETAIL_INSTANCE_ID { get; set; }
        public int TRIP_INSTANCE_ID { get; set; }
    }

    public class FreightStagingInitiateResultDoc
    {
        public int FREIGHT_STAGING_DELIVERY_ID { get; set; }
    }

    public class FreightStagingDoc
    {
        public string AUTHOR { get; set; }
        public int FREIGHT_STAGING_DELIVERY_ID { get; set; }
        public string HANDHELD_EQUIPMENT_ID { get; set; }
        public AdHocPackage[] Packages { get; set; }
    }

    public class FreightStagingMoveMultiPackageDoc
    {
        public string AUTHOR { get; set; }
        public string[] CHILD_PACKAGE_LABELS { get; set; }
        public int FREIGHT_STAGING_DELIVERY_ID { get; set; }
        public string HANDHELD_EQUIPMENT_ID { get; set; }
        public string PARENT_PACKAGE_LABEL { get; set; }
    }

    public class FreightStagingRemoveMultiPackageDoc
    {
        public string AUTHOR { get; set; }
        public int FREIGHT_STAGING_DELIVERY_ID { get; set; }
        public string HANDHELD_EQUIPMENT_ID { get; set; }
        public string[] PACKAGE_LABELS { get; set; }
    }

    public class MBLReassignFreightRequest
    {
        public int BUSINESS_UNIT_ID { get; set; }
        public int TRIP_INSTANCE_ID { get; set; }
        public string PACKAGE_LABEL { get; set; }
        public int NEW_STOP_DETAIL_INSTANCE_ID { get; set; }
        public string AUTHOR { get; set; }
        public string HANDHELD_EQUIPMENT_ID { get; set; }
    }
}
