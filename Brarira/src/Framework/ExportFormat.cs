/*
 * Lists three export formats, valued 0 to 2 in declared order.
 */
namespace Brarira.Framework
{
    public enum ExportFormat
    {
        Sql,
        Csv,
        Xml
    }
}
