namespace IconStorage
{
    public enum StorageFormat
    {
        Zip
    }
}
