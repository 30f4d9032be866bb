/*
 * Wraps one array of 64-bit values for SOAP-encoded XML exchange; being partial, other
 * declarations may add members.
 */
namespace Calleno.OpenCNC.Forms.CallenoWebServicesCE
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://schemas.microsoft.com/clr/nsassem/CncMeeting/CncMeeting%2C%20Version%3D1.0" +
        ".1153.18882%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull")]
    public partial class CncState
    {
        /// <summary>
        /// Length comes from the sender; nothing here fixes a size.
        /// </summary>
        public long[] State;
    }
}
