using System.IO;

namespace QuadeTia.Explorer8051.DALXmlResource.Properties
{
    /// <summary>
    /// The XML data files embedded in this assembly (folder Resources), returned as text.
    /// </summary>
    internal static class Resources
    {
        internal static string InstructionSet => read("InstructionSet.xml");

        internal static string InterruptVectors => read("InterruptVectors.xml");

        internal static string Sbits => read("Sbits.xml");

        internal static string SFRs => read("SFRs.xml");

        private static string read(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
