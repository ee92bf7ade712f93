namespace CyneBex.Common
{
    public class DriveRecord : StyledRecord
    {
    }
}
