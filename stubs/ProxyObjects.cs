// Stand-in for the Matrix server's SOAP proxies (Elsazo.MatrixMobile.CF.ProxyObjects): each proxy does the
// server's work in process on MatrixServer.xml beside the program. The file is read on every call and
// written back after every change, so a run's results (shipments, staging, reassignments) can be read there.
// A fault the server would report is a SoapException with the client fault code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.MatrixMobile.CF.ProxyObjects
{
    /// <summary>
    /// The server's data file. New shipment and delivery ids are one above the highest kept.
    /// </summary>
    [XmlRoot("MatrixServer")]
    public class MatrixServerData
    {
        public class User
        {
            [XmlAttribute] public string USER_NAME;
            [XmlAttribute] public string PASSWORD;
            [XmlAttribute] public string BUSINESS_UNITS;
        }

        public class Unit
        {
            [XmlAttribute] public int BUSINESS_UNIT_ID;
            [XmlAttribute] public string DESCRIPTION;
        }

        public class Customer
        {
            [XmlAttribute] public int BUSINESS_UNIT_ID;
            [XmlAttribute] public int CUSTOMER_ID;
            [XmlAttribute] public string CUSTOMER_NAME;
        }

        public class Location
        {
            [XmlAttribute] public int BUSINESS_UNIT_ID;
            [XmlAttribute] public string LOCATION_ALIAS;
            [XmlAttribute] public string LOCATION_NAME;
        }

        public class TripRecord
        {
            [XmlAttribute] public int BUSINESS_UNIT_ID;
            [XmlAttribute] public int CUSTOMER_ID;
            [XmlAttribute] public string MASTER_ROUTE_ID_NUMBER;
            public Trip Trip;
        }

        public class Configuration
        {
            [XmlAttribute] public int BUSINESS_UNIT_ID;
            [XmlAttribute] public int CUSTOMER_ID;
            public AdHocShipmentConsolidationConfigResponse ConfigResponse;
        }

        public class Shipment
        {
            [XmlAttribute] public int SHIPMENT_ID;
            public AdHocShipmentLoadedDoc LoadedDoc;
        }

        public class Delivery
        {
            [XmlAttribute] public int FREIGHT_STAGING_DELIVERY_ID;
            [XmlAttribute] public int BUSINESS_UNIT_ID;
            [XmlAttribute] public int CUSTOMER_ID;
            [XmlAttribute] public int TRIP_INSTANCE_ID;
            [XmlAttribute] public int STOP_DETAIL_INSTANCE_ID;
            [XmlAttribute] public string SHIPFROM_ALIAS;
            [XmlAttribute] public string AUTHOR;
            [XmlAttribute] public bool RELEASED;
            public List<AdHocPackage> Packages = new List<AdHocPackage>();

            internal AdHocPackage Package(string label)
            {
                return Packages.FirstOrDefault(p => p.PACKAGE_LABEL == label) ?? throw Fault("Package " + label + " is not in delivery " + FREIGHT_STAGING_DELIVERY_ID + ".");
            }
        }

        public class Reassignment
        {
            [XmlAttribute] public string PACKAGE_LABEL;
            [XmlAttribute] public int TRIP_INSTANCE_ID;
            [XmlAttribute] public int FROM_STOP_DETAIL_INSTANCE_ID;
            [XmlAttribute] public int NEW_STOP_DETAIL_INSTANCE_ID;
            [XmlAttribute] public string AUTHOR;
            [XmlAttribute] public string HANDHELD_EQUIPMENT_ID;
            [XmlAttribute] public DateTime REASSIGNED_DATETIME;
        }

        [XmlArrayItem("User")] public List<User> Users = new List<User>();
        [XmlArrayItem("BusinessUnit")] public List<Unit> BusinessUnits = new List<Unit>();
        [XmlArrayItem("Customer")] public List<Customer> Customers = new List<Customer>();
        [XmlArrayItem("Location")] public List<Location> Locations = new List<Location>();
        [XmlArrayItem("Trip")] public List<TripRecord> Trips = new List<TripRecord>();
        [XmlArrayItem("Configuration")] public List<Configuration> Configurations = new List<Configuration>();
        [XmlArrayItem("Shipment")] public List<Shipment> Shipments = new List<Shipment>();
        [XmlArrayItem("Delivery")] public List<Delivery> Deliveries = new List<Delivery>();
        [XmlArrayItem("Reassignment")] public List<Reassignment> Reassignments = new List<Reassignment>();

        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(MatrixServerData));

        internal static string FilePath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MatrixServer.xml"); } }

        internal static MatrixServerData Load()
        {
            using (FileStream stream = File.OpenRead(FilePath)) return (MatrixServerData)s_serializer.Deserialize(stream);
        }

        internal void Save()
        {
            using (FileStream stream = File.Create(FilePath)) s_serializer.Serialize(stream, this);
        }

        internal static SoapException Fault(string message)
        {
            return new SoapException(message, SoapException.ClientFaultCode);
        }

        internal static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        internal TripRecord FindTrip(int businessUnitId, int tripId)
        {
            return Trips.FirstOrDefault(t => t.BUSINESS_UNIT_ID == businessUnitId && t.Trip.TRIP_INSTANCE_ID == tripId) ?? throw Fault("Trip " + tripId + " was not found.");
        }

        internal Trip[] FindTrips(int businessUnitId, DateTime startDate, DateTime endDate, Func<TripRecord, bool> match)
        {
            return Trips.Where(t => t.BUSINESS_UNIT_ID == businessUnitId && t.Trip.SCHED_START_DATETIME.Date >= startDate.Date
                && t.Trip.SCHED_START_DATETIME.Date <= endDate.Date && match(t)).Select(t => t.Trip).ToArray();
        }

        internal Location FindLocation(int businessUnitId, string alias)
        {
            return Locations.FirstOrDefault(l => l.BUSINESS_UNIT_ID == businessUnitId && Same(l.LOCATION_ALIAS, alias));
        }

        /// <summary>
        /// The delivery of that id; one that is to be changed must not be released.
        /// </summary>
        internal Delivery FindDelivery(int id, bool change)
        {
            Delivery delivery = Deliveries.FirstOrDefault(d => d.FREIGHT_STAGING_DELIVERY_ID == id) ?? throw Fault("Freight staging delivery " + id + " was not found.");
            if (change && delivery.RELEASED) throw Fault("Freight staging delivery " + id + " is released.");
            return delivery;
        }

        /// <summary>
        /// The stop's delivery for the customer (released or not), started when there is none.
        /// </summary>
        internal Delivery StopDelivery(int businessUnitId, int customerId, int tripId, int stopId, string shipFrom, string author)
        {
            Delivery delivery = Deliveries.FirstOrDefault(d => d.STOP_DETAIL_INSTANCE_ID == stopId && d.CUSTOMER_ID == customerId);
            if (delivery == null)
            {
                delivery = new Delivery { FREIGHT_STAGING_DELIVERY_ID = Deliveries.Select(d => d.FREIGHT_STAGING_DELIVERY_ID).DefaultIfEmpty(80000).Max() + 1,
                    BUSINESS_UNIT_ID = businessUnitId, CUSTOMER_ID = customerId, TRIP_INSTANCE_ID = tripId, STOP_DETAIL_INSTANCE_ID = stopId, SHIPFROM_ALIAS = shipFrom, AUTHOR = author };
                Deliveries.Add(delivery);
            }
            return delivery;
        }

        internal int NextShipmentId()
        {
            return Shipments.Select(s => s.SHIPMENT_ID).DefaultIfEmpty(70000).Max() + 1;
        }

        /// <summary>
        /// The package of that label and every package below it.
        /// </summary>
        internal static List<AdHocPackage> WithChildren(IEnumerable<AdHocPackage> packages, string label)
        {
            List<AdHocPackage> found = packages.Where(p => p.PACKAGE_LABEL == label).ToList();
            for (int i = 0; i < found.Count; i++)
            {
                found.AddRange(packages.Where(p => p.PARENT_PACKAGE_LABEL == found[i].PACKAGE_LABEL && !found.Contains(p)).ToList());
            }
            return found;
        }

        internal static AdHocPart[] Parts(IEnumerable<AdHocPackage> packages)
        {
            return packages.Where(p => p.Details != null).SelectMany(p => p.Details).GroupBy(d => d.PART_NUMBER)
                .Select(g => new AdHocPart { PART_NUMBER = g.Key, QUANTITY = g.Sum(d => d.QUANTITY) }).ToArray();
        }
    }

    public class DiagnosticProxy
    {
        /// <summary>
        /// The url, timeout and credential are ignored here, as in every proxy constructor in this
        /// file, so no request is sent and no timeout applies; a web service proxy built with them
        /// sends each call to that url with that timeout and credential.
        /// </summary>
        public DiagnosticProxy(string url, int timeout, NetworkCredential credential) { }

        public bool Ping()
        {
            // Only checks that the data file exists, where a real ping reaches the server over the
            // network, so the result is true whenever MatrixServer.xml is present.
            return File.Exists(MatrixServerData.FilePath);
        }
    }

    public class CommonProxy
    {
        public CommonProxy(string url, int timeout, NetworkCredential credential) { }

        public bool IsValidLocationByBusinessUnitId(int businessUnitId, string locationAlias)
        {
            return MatrixServerData.Load().FindLocation(businessUnitId, locationAlias) != null;
        }

        public string GetLocationNameByBusinessUnitId(int businessUnitId, string locationAlias)
        {
            MatrixServerData.Location location = MatrixServerData.Load().FindLocation(businessUnitId, locationAlias);
            if (location == null) throw MatrixServerData.Fault("Location " + locationAlias + " was not found.");
            return location.LOCATION_NAME;
        }
    }

    public class ShipmentTrackingProxy
    {
        public ShipmentTrackingProxy(string url, int timeout, NetworkCredential credential) { }

        public Trip[] GetTripsByRouteIDNumberAndDate(int lcid, int businessUnitId, string routeNumber, DateTime startDate, DateTime endDate)
        {
            return MatrixServerData.Load().FindTrips(businessUnitId, startDate, endDate, t => MatrixServerData.Same(t.Trip.ROUTE_ID_NUMBER, routeNumber));
        }

        public Trip[] GetTripsByDateAndLocation(int lcid, int businessUnitId, int customerId, string location, DateTime startDate, DateTime endDate)
        {
            return MatrixServerData.Load().FindTrips(businessUnitId, startDate, endDate,
                t => t.CUSTOMER_ID == customerId && t.Trip.STOPS.Any(s => MatrixServerData.Same(s.LOCATION_ALIAS, location)));
        }

        public Trip[] GetTripsByConveyanceIDNumberAndDate(int lcid, int businessUnitId, string conveyanceIdNumber, DateTime startDate, DateTime endDate)
        {
            return MatrixServerData.Load().FindTrips(businessUnitId, startDate, endDate, t => MatrixServerData.Same(t.Trip.CONVEYANCE_ID_NUMBER, conveyanceIdNumber));
        }

        public Trip GetTripById(int lcid, int businessUnitId, int tripId)
        {
            return MatrixServerData.Load().FindTrip(businessUnitId, tripId).Trip;
        }

        public Trip[] GetTripsByMasterRouteIDNumberAndDate(int lcid, int businessUnitId, string masterRouteIdNumber, DateTime startDate, DateTime endDate)
        {
            return MatrixServerData.Load().FindTrips(businessUnitId, startDate, endDate, t => MatrixServerData.Same(t.MASTER_ROUTE_ID_NUMBER, masterRouteIdNumber));
        }

        /// <summary>
        /// Moves the package and those below it from the trip's shipment or staging delivery that holds it
        /// to a new shipment, or the staging delivery, of the new stop.
        /// </summary>
        public void ReassignFreight(MBLReassignFreightRequest request)
        {
            MatrixServerData data = MatrixServerData.Load();
            Trip trip = data.FindTrip(request.BUSINESS_UNIT_ID, request.TRIP_INSTANCE_ID).Trip;
            // A master route load selects dealers of every trip it found, so the new stop may be on
            // another trip of the business unit.
            Stop stop = data.Trips.Where(t => t.BUSINESS_UNIT_ID == request.BUSINESS_UNIT_ID).SelectMany(t => t.Trip.STOPS)
                .FirstOrDefault(s => s.STOP_DETAIL_INSTANCE_ID == request.NEW_STOP_DETAIL_INSTANCE_ID)
                ?? throw MatrixServerData.Fault("Stop " + request.NEW_STOP_DETAIL_INSTANCE_ID + " is not a stop of business unit " + request.BUSINESS_UNIT_ID + ".");
            string label = request.PACKAGE_LABEL;
            int fromStop;
            MatrixServerData.Shipment shipment = data.Shipments.FirstOrDefault(s => s.LoadedDoc.TRIP_INSTANCE_ID == trip.TRIP_INSTANCE_ID
                && s.LoadedDoc.SHIPMENT.PACKAGES.Any(p => p.PACKAGE_LABEL == label));
            if (shipment != null)
            {
                AdHocShipmentLoadedDoc from = shipment.LoadedDoc;
                List<AdHocPackage> moved = MatrixServerData.WithChildren(from.SHIPMENT.PACKAGES, label);
                moved[0].PARENT_PACKAGE_LABEL = null;
                from.SHIPMENT.PACKAGES = from.SHIPMENT.PACKAGES.Except(moved).ToArray();
                from.SHIPMENT.Parts = MatrixServerData.Parts(from.SHIPMENT.PACKAGES);
                fromStop = from.STOP_DETAIL_INSTANCE_ID;
                AdHocShipment to = new AdHocShipment { BUSINESS_UNIT_ID = from.SHIPMENT.BUSINESS_UNIT_ID, CUSTOMER_ID = from.SHIPMENT.CUSTOMER_ID,
                    SHIP_DATETIME = from.SHIPMENT.SHIP_DATETIME, DELIVERY_DATETIME = stop.SCHED_ARRV_DATETIME, SHIPFROM_ALIAS = from.SHIPMENT.SHIPFROM_ALIAS,
                    SHIPTO_ALIAS = stop.LOCATION_ALIAS, AUTHOR = request.AUTHOR, Parts = MatrixServerData.Parts(moved), PACKAGES = moved.ToArray() };
                data.Shipments.Add(new MatrixServerData.Shipment { SHIPMENT_ID = data.NextShipmentId(), LoadedDoc = new AdHocShipmentLoadedDoc {
                    BUSINESS_UNIT_ID = from.BUSINESS_UNIT_ID, TRIP_INSTANCE_ID = from.TRIP_INSTANCE_ID, STOP_DETAIL_INSTANCE_ID = stop.STOP_DETAIL_INSTANCE_ID,
                    LOADED_DATETIME = from.LOADED_DATETIME, AUTHOR = request.AUTHOR, HANDHELD_EQUIPMENT_ID = request.HANDHELD_EQUIPMENT_ID, SHIPMENT = to } });
            }
            else
            {
                MatrixServerData.Delivery from = data.Deliveries.FirstOrDefault(d => d.TRIP_INSTANCE_ID == trip.TRIP_INSTANCE_ID && d.Packages.Any(p => p.PACKAGE_LABEL == label))
                    ?? throw MatrixServerData.Fault("Package " + label + " was not found on trip " + trip.TRIP_INSTANCE_ID + ".");
                data.FindDelivery(from.FREIGHT_STAGING_DELIVERY_ID, true);
                MatrixServerData.Delivery to = data.StopDelivery(from.BUSINESS_UNIT_ID, from.CUSTOMER_ID, trip.TRIP_INSTANCE_ID, stop.STOP_DETAIL_INSTANCE_ID, from.SHIPFROM_ALIAS, request.AUTHOR);
                data.FindDelivery(to.FREIGHT_STAGING_DELIVERY_ID, true);
                List<AdHocPackage> moved = MatrixServerData.WithChildren(from.Packages, label);
                moved[0].PARENT_PACKAGE_LABEL = null;
                from.Packages.RemoveAll(moved.Contains);
                to.Packages.AddRange(moved);
                fromStop = from.STOP_DETAIL_INSTANCE_ID;
            }
            data.Reassignments.Add(new MatrixServerData.Reassignment { PACKAGE_LABEL = label, TRIP_INSTANCE_ID = trip.TRIP_INSTANCE_ID, FROM_STOP_DETAIL_INSTANCE_ID = fromStop,
                NEW_STOP_DETAIL_INSTANCE_ID = stop.STOP_DETAIL_INSTANCE_ID, AUTHOR = request.AUTHOR, HANDHELD_EQUIPMENT_ID = request.HANDHELD_EQUIPMENT_ID, REASSIGNED_DATETIME = DateTime.Now });
            data.Save();
        }
    }

    public class AuthenticationProxy
    {
        public AuthenticationProxy(string url, int timeout, NetworkCredential credential) { }

        public bool IsValidUser(string username, string password)
        {
            return Find(username, password) != null;
        }

        /// <summary>
        /// "*" for every business unit, else a comma list of ids; empty for none or a refused login.
        /// </summary>
        public string GetBusinessUnitsForUser(string username, string password)
        {
            MatrixServerData.User user = Find(username, password);
            return user == null ? "" : user.BUSINESS_UNITS ?? "";
        }

        private static MatrixServerData.User Find(string username, string password)
        {
            return MatrixServerData.Load().Users.FirstOrDefault(u => MatrixServerData.Same(u.USER_NAME, username) && u.PASSWORD == password);
        }
    }

    public class AdHocShipmentProxy
    {
        public AdHocShipmentProxy(string url, int timeout, NetworkCredential credential) { }

        public int InsertShipment(AdHocShipmentLoadedDoc shipment)
        {
            MatrixServerData data = MatrixServerData.Load();
            data.FindTrip(shipment.BUSINESS_UNIT_ID, shipment.TRIP_INSTANCE_ID);
            MatrixServerData.Shipment kept = new MatrixServerData.Shipment { SHIPMENT_ID = data.NextShipmentId(), LoadedDoc = shipment };
            data.Shipments.Add(kept);
            data.Save();
            return kept.SHIPMENT_ID;
        }
    }

    public class ConfigurationProxy
    {
        public ConfigurationProxy(string url, int timeout, NetworkCredential credential) { }

        public AdHocShipmentConsolidationConfigDataDoc GetAdHocShipmentConsolidationConfigDataDoc(int lcid, int businessUnitId, int customerId, bool forContainer)
        {
            MatrixServerData.Configuration config = MatrixServerData.Load().Configurations.FirstOrDefault(c => c.BUSINESS_UNIT_ID == businessUnitId && c.CUSTOMER_ID == customerId)
                ?? throw MatrixServerData.Fault("No configuration for business unit " + businessUnitId + " and customer " + customerId + ".");
            return new AdHocShipmentConsolidationConfigDataDoc { ConfigResponse = config.ConfigResponse };
        }

        public BusinessUnit[] GetAllBusinessUnits()
        {
            return MatrixServerData.Load().BusinessUnits.Select(b => new BusinessUnit { BUSINESS_UNIT_ID = b.BUSINESS_UNIT_ID, DESCRIPTION = b.DESCRIPTION }).ToArray();
        }

        public CustomerName[] GetAllCustomersByBusinessUnitId(int businessUnitId)
        {
            return MatrixServerData.Load().Customers.Where(c => c.BUSINESS_UNIT_ID == businessUnitId)
                .Select(c => new CustomerName { CUSTOMER_ID = c.CUSTOMER_ID, CUSTOMER_NAME = c.CUSTOMER_NAME }).ToArray();
        }
    }

    public class FreightStagingProxy
    {
        public FreightStagingProxy(string url, int timeout, NetworkCredential credential) { }

        /// <summary>
        /// One delivery per stop and customer: the one kept, or a new one.
        /// </summary>
        public FreightStagingInitiateResultDoc InitiateFreightStagingWithResult(FreightStagingInitiateDoc doc)
        {
            MatrixServerData data = MatrixServerData.Load();
            data.FindTrip(doc.BUSINESS_UNIT_ID, doc.TRIP_INSTANCE_ID);
            MatrixServerData.Delivery delivery = data.StopDelivery(doc.BUSINESS_UNIT_ID, doc.CUSTOMER_ID, doc.TRIP_INSTANCE_ID, doc.STOP_DETAIL_INSTANCE_ID, doc.SHIPFROM_ALIAS, doc.AUTHOR);
            data.Save();
            return new FreightStagingInitiateResultDoc { FREIGHT_STAGING_DELIVERY_ID = delivery.FREIGHT_STAGING_DELIVERY_ID };
        }

        public void InsertFreightStaging(FreightStagingDoc doc)
        {
            MatrixServerData data = MatrixServerData.Load();
            MatrixServerData.Delivery delivery = data.FindDelivery(doc.FREIGHT_STAGING_DELIVERY_ID, true);
            foreach (AdHocPackage package in doc.Packages)
            {
                if (data.Deliveries.Any(d => d.Packages.Any(p => p.PACKAGE_LABEL == package.PACKAGE_LABEL)))
                {
                    throw MatrixServerData.Fault("Package " + package.PACKAGE_LABEL + " is already staged.");
                }
                delivery.Packages.Add(package);
            }
            data.Save();
        }

        public FreightStagingDoc GetFreightStaging(int freightStagingDeliveryId)
        {
            return ToDoc(MatrixServerData.Load().FindDelivery(freightStagingDeliveryId, false), false);
        }

        /// <summary>
        /// The stop's delivery (parentOnly: only packages with no parent), or delivery id 0 and no packages.
        /// </summary>
        public FreightStagingDoc GetActiveFreightStagingPackagesForStop(int stopId, int customerId, bool parentOnly)
        {
            MatrixServerData.Delivery delivery = MatrixServerData.Load().Deliveries.FirstOrDefault(d => d.STOP_DETAIL_INSTANCE_ID == stopId && d.CUSTOMER_ID == customerId);
            return delivery == null ? new FreightStagingDoc { Packages = new AdHocPackage[0] } : ToDoc(delivery, parentOnly);
        }

        public void MovePackages(FreightStagingMoveMultiPackageDoc doc)
        {
            MatrixServerData data = MatrixServerData.Load();
            MatrixServerData.Delivery delivery = data.FindDelivery(doc.FREIGHT_STAGING_DELIVERY_ID, true);
            delivery.Package(doc.PARENT_PACKAGE_LABEL);
            foreach (string label in doc.CHILD_PACKAGE_LABELS)
            {
                delivery.Package(label).PARENT_PACKAGE_LABEL = doc.PARENT_PACKAGE_LABEL;
            }
            data.Save();
        }

        /// <summary>
        /// Removes the packages and every package below them.
        /// </summary>
        public void RemovePackages(FreightStagingRemoveMultiPackageDoc doc)
        {
            MatrixServerData data = MatrixServerData.Load();
            MatrixServerData.Delivery delivery = data.FindDelivery(doc.FREIGHT_STAGING_DELIVERY_ID, true);
            List<AdHocPackage> removed = new List<AdHocPackage>();
            foreach (string label in doc.PACKAGE_LABELS)
            {
                delivery.Package(label);
                removed.AddRange(MatrixServerData.WithChildren(delivery.Packages, label));
            }
            delivery.Packages.RemoveAll(removed.Contains);
            data.Save();
        }

        public void ReleaseDelivery(FreightStagingDoc doc)
        {
            MatrixServerData data = MatrixServerData.Load();
            data.FindDelivery(doc.FREIGHT_STAGING_DELIVERY_ID, true).RELEASED = true;
            data.Save();
        }

        public void UnreleaseDelivery(FreightStagingDoc doc)
        {
            MatrixServerData data = MatrixServerData.Load();
            MatrixServerData.Delivery delivery = data.FindDelivery(doc.FREIGHT_STAGING_DELIVERY_ID, false);
            if (!delivery.RELEASED) throw MatrixServerData.Fault("Freight staging delivery " + delivery.FREIGHT_STAGING_DELIVERY_ID + " is not released.");
            delivery.RELEASED = false;
            data.Save();
        }

        private static FreightStagingDoc ToDoc(MatrixServerData.Delivery delivery, bool parentOnly)
        {
            return new FreightStagingDoc { AUTHOR = delivery.AUTHOR, FREIGHT_STAGING_DELIVERY_ID = delivery.FREIGHT_STAGING_DELIVERY_ID,
                Packages = delivery.Packages.Where(p => !parentOnly || string.IsNullOrEmpty(p.PARENT_PACKAGE_LABEL)).ToArray() };
        }
    }
}
