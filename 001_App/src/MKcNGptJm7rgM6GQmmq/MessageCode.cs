namespace MKcNGptJm7rgM6GQmmq
{
    /// <summary>
    /// Why a chosen file may not be styled.
    /// </summary>
    public enum MessageCode
    {
        Comment,
        FileNotExit,
        FileNotTrialPermission,
        FileRegNotPermission,
        FilseTrailExpired
    }
}
