using System.IO;

namespace ApplicationBase.Properties
{
    /// <summary>
    /// The business data file embedded in this assembly (Properties/BusinessResources.xml),
    /// returned as text.
    /// </summary>
    internal static class Resources
    {
        internal static string BusinessResources
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("BusinessResources.xml"))
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
