using System;

namespace su7BK7eSsnjOTZdC8Hg
{
    /// <summary>
    /// The clock the trial period is measured against.
    /// </summary>
    internal class hUT9KlemS4ZTZXsVuXY
    {
        internal static DateTime InDNABRAfy0()
        {
            return DateTime.Now;
        }
    }
}
