namespace CyneBex.Common
{
    /// <summary>
    /// Path data of the player's button shapes, full size (24 units) and mini (12 units).
    /// </summary>
    public static class Geo
    {
        public const string Play = "M6,4 L20,12 L6,20 Z";
        public const string PlayMini = "M3,2 L10,6 L3,10 Z";
        public const string Pause = "M6,4 H10 V20 H6 Z M14,4 H18 V20 H14 Z";
        public const string PauseMini = "M3,2 H5 V10 H3 Z M7,2 H9 V10 H7 Z";
        public const string Voice = "M3,9 H7 L12,4 V20 L7,15 H3 Z M15,8 Q18,12 15,16 M17,5 Q22,12 17,19";
        public const string VoiceMini = "M1,4.5 H3.5 L6,2 V10 L3.5,7.5 H1 Z M7.5,4 Q9,6 7.5,8 M8.5,2.5 Q11,6 8.5,9.5";
        public const string VoiceClose = "M3,9 H7 L12,4 V20 L7,15 H3 Z M15,9 L21,15 M21,9 L15,15";
        public const string VoiceCloseMini = "M1,4.5 H3.5 L6,2 V10 L3.5,7.5 H1 Z M7.5,4.5 L10.5,7.5 M10.5,4.5 L7.5,7.5";
    }
}
