/*
 * Wraps a remote SOAP service in a typed client. Each operation method puts its arguments into an
 * object array in parameter order and passes it to the inherited Invoke, BeginInvoke or EndInvoke.
 * The base class builds the RPC-encoded request, posts it to Url and turns the reply back into
 * .NET objects. Synchronous methods block until the reply arrives. Each Begin method starts the
 * same operation without waiting, and its End method, given the IAsyncResult that Begin returned,
 * yields the reply or throws the failure. Methods returning void only send values; the others
 * return the first element of the decoded reply, and many of them take a start index and a length.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
namespace Calleno.OpenCNC.Forms.CallenoWebServicesCE {
    /// <summary>
    /// Tells the debugger to step over these methods instead of into them. Stepping into a call
    /// such as getStationList from calling code goes past this wrapper rather than stopping on its
    /// lines.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="StationManagerBinding", Namespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting/CncMeeting%2C%20Version%3D1.0.1153.1" +
        "8882%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(CncParamItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(CncTimerCounter))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Request))]
    public class StationManagerService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Only sets the endpoint. A caller that needs another host can assign Url after
        /// construction and before the first call, because each Invoke or BeginInvoke reads Url
        /// when it builds its request.
        /// </summary>
        public StationManagerService() {
            this.Url = "http://stationhost.example:80/CncMeeting/stationmanager.soap";
        }

        /// <summary>
        /// Marks the method as an RPC-style, SOAP-encoded operation. The first string becomes the
        /// SOAPAction header. The two namespace arguments set the XML namespace of the request and
        /// response wrapper elements. The request wrapper is named after the C# method, and it
        /// holds one child per parameter named after the C# parameter. Renaming either one changes
        /// the message on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get" +
            "_ControllerConnectionStatus", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int get_ControllerConnectionStatus(string station) {
            // The string passed to Invoke must be exactly this method's own name. The base class
            // looks up the SOAP metadata of the attributed method by that name, so a typo fails at
            // call time, not at compile time.
            object[] results = this.Invoke("get_ControllerConnectionStatus", new object[] {
                        station});
            return ((int)(results[0]));
        }

        /// <summary>
        /// Returns at once with an IAsyncResult. When the exchange finishes, callback is called
        /// with that same IAsyncResult, whose AsyncState is the asyncState object passed here,
        /// unchanged. Errors do not appear here; they are raised from
        /// Endget_ControllerConnectionStatus.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerConnectionStatus(string station, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerConnectionStatus", new object[] {
                        station}, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult from Beginget_ControllerConnectionStatus. If the exchange
        /// is still running, EndInvoke waits for it. Suppose a result from BegingetStationList were
        /// passed in instead: results[0] would be a string array, and the unboxing cast to int
        /// would throw InvalidCastException.
        /// </summary>
        public int Endget_ControllerConnectionStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#getS" +
            "tationList", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] getStationList() {
            // The empty array must match the empty parameter list. The base class pairs array
            // elements with the method's parameters by position, so the counts have to agree.
            object[] results = this.Invoke("getStationList", new object[0]);
            return ((string[])(results[0]));
        }

        /// <summary>
        /// Starts getStationList without blocking. The station names are collected later by
        /// EndgetStationList from the IAsyncResult returned here.
        /// </summary>
        public System.IAsyncResult BegingetStationList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getStationList", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Gets the string array from the finished exchange, or throws the fault or error it ended
        /// with. The same null-versus-empty rule applies as for getStationList.
        /// </summary>
        public string[] EndgetStationList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putCo" +
            "ntrollerInfo", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putControllerInfo(string station, ControllerData MachineInfo) {
            // The array order is station then MachineInfo, the same order as the parameters.
            // Swapping them would pair each value with the wrong parameter, whose declared type
            // does not match, and serialization would fail.
            this.Invoke("putControllerInfo", new object[] {
                        station,
                        MachineInfo});
        }
        
        /// <summary>
        /// Starts putControllerInfo without blocking. Any failure is kept until
        /// EndputControllerInfo is called.
        /// </summary>
        public System.IAsyncResult BeginputControllerInfo(string station, ControllerData MachineInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putControllerInfo", new object[] {
                        station,
                        MachineInfo}, callback, asyncState);
        }

        /// <summary>
        /// Nothing is returned, but EndInvoke still has to be called to observe a fault or network
        /// error. Without it, a failed send goes unnoticed.
        /// </summary>
        public void EndputControllerInfo(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putCn" +
            "cState", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putCncState(string station, CncState state) {
            this.Invoke("putCncState", new object[] {
                        station,
                        state});
        }
        
        /// <summary>
        /// Starts putCncState without blocking; the outcome is reported by EndputCncState.
        /// </summary>
        public System.IAsyncResult BeginputCncState(string station, CncState state, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putCncState", new object[] {
                        station,
                        state}, callback, asyncState);
        }

        /// <summary>
        /// Rethrows whatever ended the putCncState exchange. It completes silently when the service
        /// replied without a fault.
        /// </summary>
        public void EndputCncState(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putPa" +
            "ramDataNo", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putParamDataNo(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putParamDataNo", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Same four-element packing as putParamDataNo, started without waiting for the reply.
        /// </summary>
        public System.IAsyncResult BeginputParamDataNo(string station, int start, int length, long[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putParamDataNo", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes a putParamDataNo exchange. This is where any fault or transport error appears.
        /// </summary>
        public void EndputParamDataNo(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putPa" +
            "ramDataValue", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putParamDataValue(string station, int start, int length, long[] arrayValue) {
            // The literal must stay "putParamDataValue" so the base class picks this method's
            // attribute rather than the one on putParamDataNo.
            this.Invoke("putParamDataValue", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putParamDataValue. The same argument order and the same lack of
        /// range checks apply.
        /// </summary>
        public System.IAsyncResult BeginputParamDataValue(string station, int start, int length, long[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putParamDataValue", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes a putParamDataValue exchange and surfaces any failure.
        /// </summary>
        public void EndputParamDataValue(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putPe" +
            "ndingAlarm", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putPendingAlarm(string station, string[] arrayValue) {
            this.Invoke("putPendingAlarm", new object[] {
                        station,
                        arrayValue});
        }
        
        /// <summary>
        /// Starts putPendingAlarm without blocking. The array is serialized when the request is
        /// built, so changing it after this call does not affect what was sent.
        /// </summary>
        public System.IAsyncResult BeginputPendingAlarm(string station, string[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putPendingAlarm", new object[] {
                        station,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putPendingAlarm and rethrows any fault.
        /// </summary>
        public void EndputPendingAlarm(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putHi" +
            "storyAlarm", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putHistoryAlarm(string station, string[] arrayValue) {
            this.Invoke("putHistoryAlarm", new object[] {
                        station,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putHistoryAlarm; the outcome is available only through
        /// EndputHistoryAlarm.
        /// </summary>
        public System.IAsyncResult BeginputHistoryAlarm(string station, string[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putHistoryAlarm", new object[] {
                        station,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putHistoryAlarm and surfaces any failure.
        /// </summary>
        public void EndputHistoryAlarm(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putSy" +
            "sData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putSysData(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putSysData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }

        /// <summary>
        /// Starts putSysData without blocking. The four arguments are packed in the same order as
        /// in the synchronous form.
        /// </summary>
        public System.IAsyncResult BeginputSysData(string station, int start, int length, long[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putSysData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putSysData; a fault from the service is thrown here.
        /// </summary>
        public void EndputSysData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putGl" +
            "obalVars", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putGlobalVars(string station, int start, int length, string[] arrayValue) {
            this.Invoke("putGlobalVars", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putGlobalVars with the same argument order.
        /// </summary>
        public System.IAsyncResult BeginputGlobalVars(string station, int start, int length, string[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putGlobalVars", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putGlobalVars and rethrows any error.
        /// </summary>
        public void EndputGlobalVars(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putIB" +
            "itsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putIBitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putIBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putIBitsData.
        /// </summary>
        public System.IAsyncResult BeginputIBitsData(string station, int start, int length, int[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putIBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putIBitsData and surfaces any failure.
        /// </summary>
        public void EndputIBitsData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putOB" +
            "itsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putOBitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putOBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putOBitsData; pair it only with EndputOBitsData.
        /// </summary>
        public System.IAsyncResult BeginputOBitsData(string station, int start, int length, int[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putOBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putOBitsData and rethrows any error.
        /// </summary>
        public void EndputOBitsData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putCB" +
            "itsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putCBitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putCBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putCBitsData.
        /// </summary>
        public System.IAsyncResult BeginputCBitsData(string station, int start, int length, int[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putCBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putCBitsData; any fault is thrown here.
        /// </summary>
        public void EndputCBitsData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putSB" +
            "itsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putSBitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putSBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putSBitsData.
        /// </summary>
        public System.IAsyncResult BeginputSBitsData(string station, int start, int length, int[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putSBitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putSBitsData and surfaces any failure.
        /// </summary>
        public void EndputSBitsData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putAB" +
            "itsData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putABitsData(string station, int start, int length, int[] arrayValue) {
            this.Invoke("putABitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putABitsData.
        /// </summary>
        public System.IAsyncResult BeginputABitsData(string station, int start, int length, int[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putABitsData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putABitsData and rethrows any error.
        /// </summary>
        public void EndputABitsData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putRe" +
            "gisterData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putRegisterData(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putRegisterData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putRegisterData.
        /// </summary>
        public System.IAsyncResult BeginputRegisterData(string station, int start, int length, long[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putRegisterData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putRegisterData and surfaces any failure.
        /// </summary>
        public void EndputRegisterData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#putRe" +
            "gistryData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        public void putRegistryData(string station, int start, int length, long[] arrayValue) {
            this.Invoke("putRegistryData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue});
        }
        
        /// <summary>
        /// Asynchronous form of putRegistryData.
        /// </summary>
        public System.IAsyncResult BeginputRegistryData(string station, int start, int length, long[] arrayValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("putRegistryData", new object[] {
                        station,
                        start,
                        length,
                        arrayValue}, callback, asyncState);
        }

        /// <summary>
        /// Finishes putRegistryData and rethrows any fault.
        /// </summary>
        public void EndputRegistryData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#getCn" +
            "cState", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CncState getCncState(string station) {
            object[] results = this.Invoke("getCncState", new object[] {
                        station});
            return ((CncState)(results[0]));
        }
        
        /// <summary>
        /// Starts getCncState without blocking. The state is collected later with EndgetCncState.
        /// </summary>
        public System.IAsyncResult BegingetCncState(string station, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCncState", new object[] {
                        station}, callback, asyncState);
        }

        /// <summary>
        /// Returns the CncState decoded from the finished exchange, or throws the error it ended
        /// with.
        /// </summary>
        public CncState EndgetCncState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CncState)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#getPa" +
            "rtCncState", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public long[] getPartCncState(string station, int Start, int Length) {
            object[] results = this.Invoke("getPartCncState", new object[] {
                        station,
                        Start,
                        Length});
            return ((long[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of getPartCncState; Start and Length are packed after station in the
        /// same order.
        /// </summary>
        public System.IAsyncResult BegingetPartCncState(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPartCncState", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the long array from the finished exchange. It may be null or shorter than the
        /// requested Length; nothing here checks.
        /// </summary>
        public long[] EndgetPartCncState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((long[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#getRe" +
            "questList", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Request[] getRequestList(string station) {
            object[] results = this.Invoke("getRequestList", new object[] {
                        station});
            return ((Request[])(results[0]));
        }

        /// <summary>
        /// Starts getRequestList without blocking.
        /// </summary>
        public System.IAsyncResult BegingetRequestList(string station, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRequestList", new object[] {
                        station}, callback, asyncState);
        }

        /// <summary>
        /// Returns the Request array from the finished exchange, or throws its error.
        /// </summary>
        public Request[] EndgetRequestList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Request[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "Controller_Info", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public ControllerData get_Controller_Info(string station) {
            object[] results = this.Invoke("get_Controller_Info", new object[] {
                        station});
            return ((ControllerData)(results[0]));
        }

        /// <summary>
        /// Asynchronous form of get_Controller_Info.
        /// </summary>
        public System.IAsyncResult Beginget_Controller_Info(string station, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_Controller_Info", new object[] {
                        station}, callback, asyncState);
        }

        /// <summary>
        /// Returns the ControllerData decoded from the finished exchange.
        /// </summary>
        public ControllerData Endget_Controller_Info(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ControllerData)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerIBits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerIBits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerIBits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }

        /// <summary>
        /// Asynchronous form of get_ControllerIBits.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerIBits(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerIBits", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the int array from the finished exchange; it may be null.
        /// </summary>
        public int[] Endget_ControllerIBits(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerOBits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerOBits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerOBits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }

        /// <summary>
        /// Asynchronous form of get_ControllerOBits.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerOBits(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerOBits", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the int array from the finished exchange.
        /// </summary>
        public int[] Endget_ControllerOBits(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerCBits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerCBits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerCBits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of get_ControllerCBits.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerCBits(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerCBits", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the int array from the finished exchange.
        /// </summary>
        public int[] Endget_ControllerCBits(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerSBits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerSBits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerSBits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of get_ControllerSBits.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerSBits(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerSBits", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the int array from the finished exchange.
        /// </summary>
        public int[] Endget_ControllerSBits(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerABits", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int[] get_ControllerABits(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerABits", new object[] {
                        station,
                        Start,
                        Length});
            return ((int[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of get_ControllerABits.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerABits(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerABits", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the int array from the finished exchange.
        /// </summary>
        public int[] Endget_ControllerABits(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerRegister", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public long[] get_ControllerRegister(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerRegister", new object[] {
                        station,
                        Start,
                        Length});
            return ((long[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of get_ControllerRegister.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerRegister(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerRegister", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the long array from the finished exchange.
        /// </summary>
        public long[] Endget_ControllerRegister(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((long[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerRegistry", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public long[] get_ControllerRegistry(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerRegistry", new object[] {
                        station,
                        Start,
                        Length});
            return ((long[])(results[0]));
        }

        /// <summary>
        /// Asynchronous form of get_ControllerRegistry.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerRegistry(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerRegistry", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the long array from the finished exchange.
        /// </summary>
        public long[] Endget_ControllerRegistry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((long[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerTimer", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CncTimerCounter[] get_ControllerTimer(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerTimer", new object[] {
                        station,
                        Start,
                        Length});
            return ((CncTimerCounter[])(results[0]));
        }

        /// <summary>
        /// Asynchronous form of get_ControllerTimer.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerTimer(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerTimer", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the CncTimerCounter array from the finished exchange.
        /// </summary>
        public CncTimerCounter[] Endget_ControllerTimer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CncTimerCounter[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerCounter", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CncTimerCounter[] get_ControllerCounter(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerCounter", new object[] {
                        station,
                        Start,
                        Length});
            return ((CncTimerCounter[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of get_ControllerCounter.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerCounter(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerCounter", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the CncTimerCounter array from the finished exchange.
        /// </summary>
        public CncTimerCounter[] Endget_ControllerCounter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CncTimerCounter[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerSysData", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public long[] get_ControllerSysData(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerSysData", new object[] {
                        station,
                        Start,
                        Length});
            return ((long[])(results[0]));
        }

        /// <summary>
        /// Asynchronous form of get_ControllerSysData.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerSysData(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerSysData", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the long array from the finished exchange.
        /// </summary>
        public long[] Endget_ControllerSysData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((long[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerProgText", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] get_ControllerProgText(string station, int LineNo, int PreCount, int NextCount) {
            // The four-element array must keep the order station, LineNo, PreCount, NextCount. The
            // three ints share a type, so swapping two of them would still serialize, but the
            // values would go to the wrong elements.
            object[] results = this.Invoke("get_ControllerProgText", new object[] {
                        station,
                        LineNo,
                        PreCount,
                        NextCount});
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of get_ControllerProgText, with the same four-value order.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerProgText(string station, int LineNo, int PreCount, int NextCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerProgText", new object[] {
                        station,
                        LineNo,
                        PreCount,
                        NextCount}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string array from the finished exchange; it may be null.
        /// </summary>
        public string[] Endget_ControllerProgText(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerGlobalVars", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] get_ControllerGlobalVars(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerGlobalVars", new object[] {
                        station,
                        Start,
                        Length});
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of get_ControllerGlobalVars.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerGlobalVars(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerGlobalVars", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string array from the finished exchange.
        /// </summary>
        public string[] Endget_ControllerGlobalVars(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "PendingAlarm", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] get_PendingAlarm(string station) {
            object[] results = this.Invoke("get_PendingAlarm", new object[] {
                        station});
            return ((string[])(results[0]));
        }

        /// <summary>
        /// Asynchronous form of get_PendingAlarm.
        /// </summary>
        public System.IAsyncResult Beginget_PendingAlarm(string station, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_PendingAlarm", new object[] {
                        station}, callback, asyncState);
        }

        /// <summary>
        /// Returns the string array from the finished exchange.
        /// </summary>
        public string[] Endget_PendingAlarm(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "HistoryAlarm", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] get_HistoryAlarm(string station) {
            object[] results = this.Invoke("get_HistoryAlarm", new object[] {
                        station});
            return ((string[])(results[0]));
        }

        /// <summary>
        /// Asynchronous form of get_HistoryAlarm.
        /// </summary>
        public System.IAsyncResult Beginget_HistoryAlarm(string station, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_HistoryAlarm", new object[] {
                        station}, callback, asyncState);
        }

        /// <summary>
        /// Returns the string array from the finished exchange.
        /// </summary>
        public string[] Endget_HistoryAlarm(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting#get_" +
            "ControllerParam", RequestNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting", ResponseNamespace="http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CncParamItem[] get_ControllerParam(string station, int Start, int Length) {
            object[] results = this.Invoke("get_ControllerParam", new object[] {
                        station,
                        Start,
                        Length});
            return ((CncParamItem[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of get_ControllerParam.
        /// </summary>
        public System.IAsyncResult Beginget_ControllerParam(string station, int Start, int Length, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("get_ControllerParam", new object[] {
                        station,
                        Start,
                        Length}, callback, asyncState);
        }

        /// <summary>
        /// Returns the CncParamItem array from the finished exchange, or throws the fault or error
        /// the exchange ended with.
        /// </summary>
        public CncParamItem[] Endget_ControllerParam(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CncParamItem[])(results[0]));
        }
    }
}
