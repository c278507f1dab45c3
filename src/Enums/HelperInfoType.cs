/*
 * Lists kinds of helper information, such as subject, sender or file path, with implicit values
 * counting up from zero.
 */
namespace TracingApp.Enums
{
    public enum HelperInfoType
    {
        /// <summary>
        /// Being first, Other is zero and thus the default value.
        /// </summary>
        Other,
        Name,
        Description,
        Version,
        Status,
        Subject,
        Body,
        Recipient,
        Attendee,
        FileName,
        Hidden,
        RevisionNr,
        FilePath,
        Sender,
        RecipientName,
        SenderName,
        CustomField1,
    }
}
