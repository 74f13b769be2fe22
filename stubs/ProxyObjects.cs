// PLACEHOLDER - to be replaced by the stand-in server
using System;
using System.Net;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.MatrixMobile.CF.ProxyObjects
{
    public class DiagnosticProxy
    {
        public DiagnosticProxy(string url, int timeout, NetworkCredential credential) { }
        public bool Ping() { throw new NotImplementedException(); }
    }

    public class CommonProxy
    {
        public CommonProxy(string url, int timeout, NetworkCredential credential) { }
        public bool IsValidLocationByBusinessUnitId(int businessUnitId, string locationAlias) { throw new NotImplementedException(); }
        public string GetLocationNameByBusinessUnitId(int businessUnitId, string locationAlias) { throw new NotImplementedException(); }
    }

    public class ShipmentTrackingProxy
    {
        public ShipmentTrackingProxy(string url, int timeout, NetworkCredential credential) { }
        public Trip[] GetTripsByRouteIDNumberAndDate(int lcid, int businessUnitId, string routeNumber, DateTime startDate, DateTime endDate) { throw new NotImplementedException(); }
        public Trip[] GetTripsByDateAndLocation(int lcid, int businessUnitId, int customerId, string location, DateTime startDate, DateTime endDate) { throw new NotImplementedException(); }
        public Trip[] GetTripsByConveyanceIDNumberAndDate(int lcid, int businessUnitId, string conveyanceIdNumber, DateTime startDate, DateTime endDate) { throw new NotImplementedException(); }
        public Trip GetTripById(int lcid, int businessUnitId, int tripId) { throw new NotImplementedException(); }
        public Trip[] GetTripsByMasterRouteIDNumberAndDate(int lcid, int businessUnitId, string masterRouteIdNumber, DateTime startDate, DateTime endDate) { throw new NotImplementedException(); }
        public void ReassignFreight(MBLReassignFreightRequest request) { throw new NotImplementedException(); }
    }

    public class AuthenticationProxy
    {
        public AuthenticationProxy(string url, int timeout, NetworkCredential credential) { }
        public bool IsValidUser(string username, string password) { throw new NotImplementedException(); }
        public string GetBusinessUnitsForUser(string username, string password) { throw new NotImplementedException(); }
    }

    public class AdHocShipmentProxy
    {
        public AdHocShipmentProxy(string url, int timeout, NetworkCredential credential) { }
        public int InsertShipment(AdHocShipmentLoadedDoc shipment) { throw new NotImplementedException(); }
    }

    public class ConfigurationProxy
    {
        public ConfigurationProxy(string url, int timeout, NetworkCredential credential) { }
        public AdHocShipmentConsolidationConfigDataDoc GetAdHocShipmentConsolidationConfigDataDoc(int lcid, int businessUnitId, int customerId, bool forContainer) { throw new NotImplementedException(); }
        public BusinessUnit[] GetAllBusinessUnits() { throw new NotImplementedException(); }
        public CustomerName[] GetAllCustomersByBusinessUnitId(int businessUnitId) { throw new NotImplementedException(); }
    }

    public class FreightStagingProxy
    {
        public FreightStagingProxy(string url, int timeout, NetworkCredential credential) { }
        public FreightStagingInitiateResultDoc InitiateFreightStagingWithResult(FreightStagingInitiateDoc doc) { throw new NotImplementedException(); }
        public void InsertFreightStaging(FreightStagingDoc doc) { throw new NotImplementedException(); }
        public FreightStagingDoc GetFreightStaging(int freightStagingDeliveryId) { throw new NotImplementedException(); }
        public FreightStagingDoc GetActiveFreightStagingPackagesForStop(int stopId, int customerId, bool parentOnly) { throw new NotImplementedException(); }
        public void MovePackages(FreightStagingMoveMultiPackageDoc doc) { throw new NotImplementedException(); }
        public void RemovePackages(FreightStagingRemoveMultiPackageDoc doc) { throw new NotImplementedException(); }
        public void ReleaseDelivery(FreightStagingDoc doc) { throw new NotImplementedException(); }
        public void UnreleaseDelivery(FreightStagingDoc doc) { throw new NotImplementedException(); }
    }
}
