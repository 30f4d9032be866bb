/*
 * Value type with hr and an int nKey, both zero by default.
 */
namespace Calleno.OpenCNC
{
	public struct Out_OCK_XMLDB_AddDatabaseLocationParams
	{
		public int hr;

		public int nKey;
	}
}
