/*
 * Pairs a name string with a string array as one SOAP-encoded message type, tagged with the
 * namespace the peer expects.
 */
namespace Calleno.OpenCNC.Forms.CallenoWebServicesCE
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://schemas.microsoft.com/clr/nsassem/CncMeeting/CncMeeting%2C%20Version%3D1.0" +
        ".1153.18882%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull")]
    public partial class Request
    {
        public string action;

        /// <summary>
        /// Null or empty arrays are accepted as they are.
        /// </summary>
        public string[] arguments;
    }
}
