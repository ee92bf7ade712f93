namespace ControllerLookup
{
    /// <summary>
    /// The name under which a controller method is looked up by the generated proxies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LookupAttribute : Attribute
    {
        private readonly string name;

        public LookupAttribute(string name)
        {
            this.name = name;
        }

        public string GetLookupName() => name;
    }
}
