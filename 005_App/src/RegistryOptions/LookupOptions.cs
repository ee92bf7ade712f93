/*
 * Holds two switches for ReadEntries: Icon as a property, and recursive through a getter and
 * setter.
 */
namespace RegistryOptions
{
    public class LookupOptions
    {
        private bool recursive;

        public bool Icon { get; set; }

        public bool IsRecursive()
        {
            return recursive;
        }

        public void SetRecursive(bool value)
        {
            recursive = value;
        }
    }
}
