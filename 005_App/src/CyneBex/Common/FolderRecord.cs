namespace CyneBex.Common
{
    public class FolderRecord : StyledRecord
    {
    }
}
