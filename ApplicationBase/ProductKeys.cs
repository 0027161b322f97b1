/*
 * Constant product key strings, the kind of value ProductMetaInfo matches against the resource
 * table.
 */
namespace ApplicationBase
{
    public static class ProductKeys
    {
        public const string HexExplorer8051 = "8051hexExplorer";
    }
}
