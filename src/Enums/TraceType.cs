/*
 * Lists trace kinds with implicit values 0 to 8, while None is fixed at 99.
 */
namespace TracingApp.Enums
{
    public enum TraceType
    {
        Website,
        Pdf,
        Teams,
        OneNote,
        Other,
        Website_Word,
        Website_Excel,
        Custom,
        Comparer,
        None = 99
    }
}
