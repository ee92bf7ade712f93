/*
 * License whose key is always empty and whose disposal releases nothing.
 */
using System.ComponentModel;

namespace Licensing3
{
    public class RuntimeLicense : License
    {
		public override string LicenseKey
		{
            get { return ""; }
		}

		public override void Dispose()
		{
		}
	}
}
