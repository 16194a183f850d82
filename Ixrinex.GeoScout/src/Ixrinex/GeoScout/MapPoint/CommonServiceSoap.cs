/*
 * Client proxy for a remote SOAP endpoint that answers reference queries: version details,
 * country/region records by entity ID, entity types for one data source, descriptions of named
 * data sources, and great-circle distances for a list of latitude/longitude points. Each query has
 * a blocking method plus a Begin/End pair. All three forward to the inherited Invoke, BeginInvoke
 * or EndInvoke with the operation name and an argument array, then cast element 0 of the reply.
 * The two header properties are state shared by every call: their values at call time are attached
 * to that request, so assign them before calling.
 */
namespace Ixrinex.GeoScout.MapPoint {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    /// <summary>
    /// The debugger steps over these members and the designer treats the class as plain code. The
    /// XmlInclude entries make the serializer aware of the constants type and the FindResult array
    /// type, beyond the types that appear in the method signatures below.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CommonServiceSoap", Namespace="http://s.mappoint.net/mappoint-30/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MapPointConstants))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindResult[]))]
    public class CommonServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Backing field for CustomerInfoHeaderValue; it stays null until a caller assigns a
        /// header.
        /// </summary>
        private CustomerInfoHeader customerInfoHeaderValueField;
        
        /// <summary>
        /// Backing field for UserInfoHeaderValue; it also stays null until assigned.
        /// </summary>
        private UserInfoHeader userInfoHeaderValueField;
        
        /// <summary>
        /// Points the inherited Url at a staging endpoint by default. Requests go to another host
        /// only if Url is reassigned after construction and before the first call.
        /// </summary>
        public CommonServiceSoap() {
            this.Url = "http://findv3.staging.mappoint.net/Find-30/Common.asmx";
        }
        
        /// <summary>
        /// Every operation below names this property in a SoapHeaderAttribute, so the SOAP runtime
        /// reads it on each call. Changing it between calls changes the header sent with the next
        /// request.
        /// </summary>
        public CustomerInfoHeader CustomerInfoHeaderValue {
            get {
                return this.customerInfoHeaderValueField;
            }
            set {
                this.customerInfoHeaderValueField = value;
            }
        }
        
        /// <summary>
        /// Also named in every operation's SoapHeaderAttribute, so its current value goes out as a
        /// second header beside the customer header.
        /// </summary>
        public UserInfoHeader UserInfoHeaderValue {
            get {
                return this.userInfoHeaderValueField;
            }
            set {
                this.userInfoHeaderValueField = value;
            }
        }
        
        /// <summary>
        /// Document/literal, wrapped style: the request body is one element named after the
        /// operation, in the service namespace. Parameters become child elements named after the C#
        /// parameter names, so renaming a parameter in any method below changes the XML sent. The
        /// action URI is what the server dispatches on.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://s.mappoint.net/mappoint-30/GetVersionInfo", RequestNamespace="http://s.mappoint.net/mappoint-30/", ResponseNamespace="http://s.mappoint.net/mappoint-30/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CustomerInfoHeaderValue")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("UserInfoHeaderValue")]
        public VersionInfo[] GetVersionInfo() {
            // Invoke blocks until the reply arrives and puts the return value at index 0. An empty
            // argument array is passed because this operation takes no inputs. A SOAP fault
            // surfaces from Invoke as an exception instead of a result.
            System.Object[] results = this.Invoke("GetVersionInfo", new object[0]);
            return ((VersionInfo[])(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. The callback runs on completion, and
        /// asyncState comes back through the IAsyncResult's AsyncState.
        /// </summary>
        public System.IAsyncResult BeginGetVersionInfo(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersionInfo", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginGetVersionInfo. EndInvoke waits if the
        /// call is still running and rethrows any failure; the result is then taken from index 0,
        /// as in the blocking form.
        /// </summary>
        public VersionInfo[] EndGetVersionInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((VersionInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://s.mappoint.net/mappoint-30/GetCountryRegionInfo", RequestNamespace="http://s.mappoint.net/mappoint-30/", ResponseNamespace="http://s.mappoint.net/mappoint-30/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CustomerInfoHeaderValue")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("UserInfoHeaderValue")]
        public CountryRegionInfo[] GetCountryRegionInfo(int[] entityIDs) {
            // Values in the argument array are matched to the operation's parameters by position,
            // so their order must follow the method signature.
            object[] results = this.Invoke("GetCountryRegionInfo", new object[] {
                        entityIDs});
            return ((CountryRegionInfo[])(results[0]));
        }
        
        /// <summary>
        /// BeginInvoke looks up serialization metadata by the operation name string, so this
        /// argument array must match the one GetCountryRegionInfo builds.
        /// </summary>
        public System.IAsyncResult BeginGetCountryRegionInfo(int[] entityIDs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCountryRegionInfo", new object[] {
                        entityIDs}, callback, asyncState);
        }
        
        public CountryRegionInfo[] EndGetCountryRegionInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CountryRegionInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://s.mappoint.net/mappoint-30/GetEntityTypes", RequestNamespace="http://s.mappoint.net/mappoint-30/", ResponseNamespace="http://s.mappoint.net/mappoint-30/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CustomerInfoHeaderValue")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("UserInfoHeaderValue")]
        public EntityType[] GetEntityTypes(string dataSourceName) {
            object[] results = this.Invoke("GetEntityTypes", new object[] {
                        dataSourceName});
            return ((EntityType[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetEntityTypes(string dataSourceName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetEntityTypes", new object[] {
                        dataSourceName}, callback, asyncState);
        }
        
        public EntityType[] EndGetEntityTypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((EntityType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://s.mappoint.net/mappoint-30/GetDataSourceInfo", RequestNamespace="http://s.mappoint.net/mappoint-30/", ResponseNamespace="http://s.mappoint.net/mappoint-30/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("UserInfoHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CustomerInfoHeaderValue")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DataSource[] GetDataSourceInfo(string[] dataSourceNames) {
            object[] results = this.Invoke("GetDataSourceInfo", new object[] {
                        dataSourceNames});
            return ((DataSource[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetDataSourceInfo(string[] dataSourceNames, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDataSourceInfo", new object[] {
                        dataSourceNames}, callback, asyncState);
        }
        
        public DataSource[] EndGetDataSourceInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DataSource[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://s.mappoint.net/mappoint-30/GetGreatCircleDistances", RequestNamespace="http://s.mappoint.net/mappoint-30/", ResponseNamespace="http://s.mappoint.net/mappoint-30/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CustomerInfoHeaderValue")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("UserInfoHeaderValue")]
        public double[] GetGreatCircleDistances(LatLong[] latLongs) {
            object[] results = this.Invoke("GetGreatCircleDistances", new object[] {
                        latLongs});
            return ((double[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetGreatCircleDistances(LatLong[] latLongs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetGreatCircleDistances", new object[] {
                        latLongs}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginGetGreatCircleDistances call. The cast to double[] works because
        /// EndInvoke deserializes the reply with the metadata of the operation named in
        /// BeginInvoke.
        /// </summary>
        public double[] EndGetGreatCircleDistances(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((double[])(results[0]));
        }
    }
}
