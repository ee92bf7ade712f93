/*
 * Grants a RuntimeLicense on every request. At design time it also stores a key taken from the
 * resource string table for AutomationHost in the license context.
 */
using System;
using System.ComponentModel;
using System.Text;
using zr3ZjXTUhMG6UaR0MoJ;
using Licensing3;

namespace LicenseProviders
{
    public class RuntimeLicenseProvider : LicenseProvider
    {
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (context.UsageMode == LicenseUsageMode.Designtime)
			{
                string licenseKey = ResourceStrings.StringLookup.GetString(36642);
				context.SetSavedLicenseKey(typeof(AutomationHost), licenseKey);
			}
			else
			{
				context.GetSavedLicenseKey(typeof(AutomationHost), null);
			}

			return new RuntimeLicense();			
		}
	}
}
