/*
 * Carries a message's severity flags, text and numeric code as event data. The parameterless
 * internal constructor sets nothing, so a fresh instance has default severity, null text and a
 * code of zero. These stay in place until the public setters run or code in the same assembly
 * writes the internal fields directly.
 */
namespace Messages
{
    public class MessageEventArgs : System.EventArgs
    {
        /// <summary>
        /// Each of these three fields is both internal and exposed through a public setter, so both
        /// routes write the same storage. Neither route validates the value, so readers of GetText
        /// must still allow for null.
        /// </summary>
        internal Interop.States.StateFlags Severity;
        internal string Text;
        internal int Code;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public Interop.States.StateFlags GetSeverity() { return Severity; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetSeverity(Interop.States.StateFlags value) { Severity = value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public string GetText() { return Text; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetText(string value) { Text = value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public int GetCode() { return Code; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetCode(int value) { Code = value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal MessageEventArgs() {}
    }
}
