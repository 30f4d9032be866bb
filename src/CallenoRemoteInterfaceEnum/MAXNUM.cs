/*
 * Fixed counts of COM ports, stations, modules and strings, kept as compile-time constants.
 */
using Calleno.OpenCNC.CallenoRemoteInterfaceStruct;

namespace Calleno.OpenCNC.CallenoRemoteInterfaceEnum
{
    public class MAXNUM
    {
        public const int NumOfComport = 3;
        public const int NumOfStation = 16;
        public const int NumOfModule = 16;
        public const int NumOfString = 8;
    }
}
