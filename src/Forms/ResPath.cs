/*
 * Builds a resource directory path from two Cnc.LookupMMIDirs lookups on first read and caches it
 * in a static field, so later reads skip the lookups.
 */
using System;

namespace Calleno.OpenCNC.Forms
{
    class ResPath
    {
        static string m_szReturnPath;
        public static string StdResPath
        {
            get
            {
                if (m_szReturnPath != null)
                {
                    return m_szReturnPath;
                }

                string szStdMMIResource = Cnc.LookupMMIDirs("StdMMIResource");
                string szShared = Cnc.LookupMMIDirs("Shared");

                // Only the part of the StdMMIResource value before its first space is used; "A B"
                // becomes Shared\A\.
                m_szReturnPath = szShared + "\\" + szStdMMIResource.Split(' ')[0] + "\\";

                return m_szReturnPath;
            }
        }
    }
}
