namespace CyneBex.Common
{
    public class FileRecord : StyledRecord
    {
    }
}
