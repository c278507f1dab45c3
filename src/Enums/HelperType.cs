/*
 * Lists helper kinds with explicit integer values running from 0 to 31; 7 is skipped, so casting 7
 * gives an unnamed value.
 */
namespace TracingApp.Enums
{
    public enum HelperType
    {
        /// <summary>
        /// All is zero, so an unassigned HelperType field reads as All.
        /// </summary>
        All = 0,
        Email = 1,
        Calendar = 2,
        Chapoo = 3,
        Zendesk = 4,
        RescueTime = 5,
        Revit = 6,
        /// <summary>
        /// The value jumps from 6 to 8 here, leaving 7 without a name.
        /// </summary>
        ArcGIS = 8,
        Word = 9,
        Excel = 10,
        OutlookDesktopEmail = 11,
        OutlookDesktopAgendaEvent = 12,
        GoogleDrive = 13,
        GraphDrive = 14,
        ExactOnlineHelper = 15,
        InboxEmail = 16,
        OutlookDesktopInboxEmail = 17,
        PhoneCallIncoming = 18,
        PhoneCallOutgoing = 19,
        PowerPoint = 20,
        WebSite = 21,
        Research = 22,
        Pdf = 23,
        MsTeams = 24,
        OneNote = 25,
        ZoomMeeting = 26,
        MsTeamsCall = 27,
        Agile = 28,
        MSTeamsCallP2P = 29,
        Comparer = 30,
        Custom = 31
    }
}
