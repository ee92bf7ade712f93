public static class ByteFormatter
{
    public static string FormatSize(decimal bytes, int decimals) => ByteFormatting.SizeFormatter.FormatBytesAuto(bytes, decimals);
}
