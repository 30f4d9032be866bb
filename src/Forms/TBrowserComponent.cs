using System;

namespace Calleno.OpenCNC.Forms
{
    /// <summary>
    /// A component of the page shown by an OCBrowser, by name; its properties are addressed on
    /// the browser as "Name.Prop".
    /// </summary>
    public class TBrowserComponent
    {
        private OCBrowser m_Host;
        private string m_Name;

        internal TBrowserComponent(OCBrowser aHost, string szName)
        {
            m_Host = aHost;
            m_Name = szName;
        }
    }
}
