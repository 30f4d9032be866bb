/*
 * Groups two int and two long fields into one SOAP-encoded record; DebuggerStepThrough makes the
 * debugger step over its code.
 */
namespace Calleno.OpenCNC.Forms.CallenoWebServicesCE
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://schemas.microsoft.com/clr/nsassem/CncMeeting/CncMeeting%2C%20Version%3D1.0" +
        ".1153.18882%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull")]
    public partial class CncTimerCounter
    {
        /// <summary>
        /// Keeps its default of zero when an incoming message omits it.
        /// </summary>
        public int State;

        public int Type;

        public long Setting;

        public long Present;
    }
}
