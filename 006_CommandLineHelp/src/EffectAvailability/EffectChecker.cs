using IconResolver;
using StyleTargetKinds;

namespace EffectAvailability
{
    public class EffectChecker
    {
        /// <summary>
        /// The VIP effect draws on the folder's own icon: the one rule, IconLoader.VipEffect.
        /// </summary>
        public static bool VipEffect(string path, ItemType kind)
        {
            return kind == ItemType.Folder && IconLoader.VipEffect(path);
        }
    }
}
