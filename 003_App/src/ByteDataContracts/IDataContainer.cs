/*
 * Defines a byte-array data element that can be queried for readiness.
 */
namespace ByteDataContracts
{
    public interface IDataContainer : Contracts.IDataElement
    {
        bool IsReady();

        byte[] GetData();

        void SetData(byte[] p0);
    }
}
