using System.IO;
using RBIASwnXBVBV0Qwno7q;

namespace EffectAvailability
{
    public class EffectChecker
    {
        /// <summary>
        /// The VIP effect draws on the item itself, so it needs a folder (or drive) that exists.
        /// </summary>
        public static bool VipEffect(string path, ItemType kind)
        {
            return kind != ItemType.File && Directory.Exists(path);
        }
    }
}
