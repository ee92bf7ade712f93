namespace BXKBPZteKjvCp9R1W0P
{
    /// <summary>
    /// One configured shortcut: the command it runs (Name), its key and modifiers, and the style
    /// value it applies (PrimaryKey).
    /// </summary>
    public class ShortcutEntry
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public int HotKey { get; set; }

        public bool CtlUsed { get; set; }

        public bool AltUsed { get; set; }

        public bool ShiftUsed { get; set; }

        public object PrimaryKey { get; set; }

        public bool IsValidHotKey => HotKey != 0 && (CtlUsed || AltUsed || ShiftUsed);
    }
}
