/*
 * Static accessors over native resource-manager calls in OcUser and OcApi: a filename filter, the
 * locale id, two directories, and string lookup by key. Every string getter passes a StringBuilder
 * of capacity 256 for the native side to fill. Caption and getTitle depend on Lookup for their
 * "Str::" texts.
 */
using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC {
	public class ResMap {
		public	static	string	FilenameFilter {
			get {
				System.Text.StringBuilder	sb = new System.Text.StringBuilder(256);

				OcUser.ResMgr_GetFilenameFilter(sb, sb.Capacity);

				return sb.ToString();
			}
			set {
				OcUser.ResMgr_PutFilenameFilter(value);
			}
		}

		public	static	int	Locale {
			get {
				return OcApi.ResMgr_GetLocaleID();
			}
			set {
				OcApi.ResMgr_PutLocaleID(value);
			}
		}

		public	static	string	CommonDirectory {
			get {
				System.Text.StringBuilder	sb = new System.Text.StringBuilder(256);

				OcUser.ResMgr_GetCommonDirectory(sb, sb.Capacity);

				return sb.ToString();
			}
		}

		public	static	string	LocaleDirectory {
			get {
				System.Text.StringBuilder	sb = new System.Text.StringBuilder(256);

				OcUser.ResMgr_GetLocaleDirectory(sb, sb.Capacity);

				return sb.ToString();
			}
		}

		public	static string	Lookup(string key) {
			// A null or empty key returns "" before any native call. A zero pointer also means no
			// entry, so Lookup never returns null.
			if (key == null)
				return "";

			if (key.Length == 0)
				return "";

			System.IntPtr	p = OcApi.ResMgr_Lookup(key);

			if (p == System.IntPtr.Zero)
					return "";

			return Marshal.PtrToStringUni(p);
		}

		public	static	string	RemoteLookup(string key)
		{
			System.Text.StringBuilder	sb = new System.Text.StringBuilder(256);

			// Unlike Lookup, this reports a nonzero status as null, and it passes the key on
			// without checking it.
			int	ret = OcApi.ResMgr_RemoteLookup(key, sb, sb.Capacity);

			if (ret != 0)
				return null;

			return sb.ToString();
		}

		public	static void AddRes(string directory) {
			OcUser.ResMgr_AddRes(directory);
		}

		public	static	void ClearRes() {
			OcUser.ResMgr_ClearRes();
		}
	}
}
