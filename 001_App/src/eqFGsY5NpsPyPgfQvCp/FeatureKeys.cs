namespace eqFGsY5NpsPyPgfQvCp
{
    internal class FeatureKeys
    {
        internal const string Trial = "Trial";

        internal const string Registration = "Registration";

        internal const string Format = "Format";
    }
}
