/*
 * Value type with a single int field, hr, zero by default.
 */
namespace Calleno.OpenCNC
{
	public struct Out_OCK_XMLDB_SetSchemaLocationParams
	{
		public int hr;
	}
}
