using CyneBex.Icons;

namespace CyneBex.Common
{
    public class StyleConst
    {
        public const BasicSize ApiModeldefaultImageSize = BasicSize.SIZE_256;
    }
}
