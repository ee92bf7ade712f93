/*
 * Reads a string value from a registry subkey below a given key handle, returning null when the
 * subkey or a usable value is absent.
 */
namespace RegistryValues {

	using App.Registry;
	using Microsoft.Win32;

	public static class RegistryReader {

		/// <param name="a">Handle or preloaded registry key.</param>
		/// <param name="b">Path to subregistry.</param>
		public static string ReadRegistryString(IRegistryKeyHandle a, string b) {

			// The path must begin with a backslash and hold at least one more character, so "\"
			// and "Software" are both rejected with an exception.
			if (string.IsNullOrEmpty(b) || !b.StartsWith(@"\") || b.Length < 2) {
				throw new System.InvalidOperationException("Invalid uri(-) : " + b + @". Path should start with a (\) representing Registry.");
			}

			// The subkey is opened for read-only subtree access and disposed by the using block on
			// every return path.
			using (IRegistryKeyHandle x1 = a.OpenSubKey(b,
					RegistryKeyPermissionCheck.ReadSubTree)) {
				if (x1 == null) {
					return null;
				}

				// Reads the value stored under a null name; a missing, non-string or empty value
				// falls through to the final null.
				if (x1.GetValue(null) is string x2 && !string.IsNullOrEmpty(x2)) {
					return x2;
				}
			}

			return null;
		}

		/// <summary>
		/// The flag c is ignored, so this behaves exactly like ReadRegistryString.
		/// </summary>
		public static string ReadRegistryStringFallback(IRegistryKeyHandle a, string b, bool c) {
			return ReadRegistryString(a, b);
		}
	}
}
