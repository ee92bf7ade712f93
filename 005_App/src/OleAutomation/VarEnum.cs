namespace OleAutomation
{
    /// <summary>
    /// VARTYPE values of a VARIANT; Empty is VT_EMPTY.
    /// </summary>
    public enum VarEnum : short
    {
        VT_EMPTY = 0,
        Empty = VT_EMPTY,
        VT_I2 = 2,
        VT_I4 = 3,
        VT_R4 = 4,
        VT_R8 = 5,
        VT_DATE = 7,
        VT_BSTR = 8,
        VT_BOOL = 11,
        VT_I1 = 16,
        VT_UI1 = 17,
        VT_UI2 = 18,
        VT_UI4 = 19,
        VT_I8 = 20,
        VT_UI8 = 21,
    }
}
