/*
 * Carries one pair of 64-bit values through SOAP-encoded XML serialization; the attribute below
 * fixes the type's XML namespace, which both ends must share.
 */
namespace Calleno.OpenCNC.Forms.CallenoWebServicesCE
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://schemas.microsoft.com/clr/nsassem/CncMeeting/CncMeeting%2C%20Version%3D1.0" +
        ".1153.18882%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull")]
    public partial class CncParamItem
    {
        /// <summary>
        /// Serialized under its field name, so a rename changes the message element.
        /// </summary>
        public long PNo;

        public long Pvalue;
    }
}
