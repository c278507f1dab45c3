/*
 * Holds the fields of one report and gives it value equality by content, with the information list
 * compared item by item.
 */
using System;
using System.Linq;
using TracingApp.Enums;

namespace TracingApp.Models
{
    /// <summary>
    /// One time report as posted to api/helpers/; two reports with the same values are equal.
    /// </summary>
    public class PostModel
    {
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        public string HelperInfo1 { get; set; }
        public string HelperInfo2 { get; set; }
        public string HelperInfo3 { get; set; }
        public string HelperInfo4 { get; set; }
        public HelperType HelperType { get; set; }
        public string ExternalId { get; set; }
        public string ExternalClientInfo { get; set; }
        public HelperInfoModel[] HelperInformation { get; set; }

        /// <summary>
        /// A null HelperInformation counts as an empty array, so null and empty are equal. Items
        /// are compared by Info and InfoType in order, so the same items in another order differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is PostModel other
                && Amount == other.Amount
                && Date == other.Date
                && HelperInfo1 == other.HelperInfo1
                && HelperInfo2 == other.HelperInfo2
                && HelperInfo3 == other.HelperInfo3
                && HelperInfo4 == other.HelperInfo4
                && HelperType == other.HelperType
                && ExternalId == other.ExternalId
                && ExternalClientInfo == other.ExternalClientInfo
                && (HelperInformation ?? new HelperInfoModel[0]).Select(x => (x.Info, x.InfoType))
                    .SequenceEqual((other.HelperInformation ?? new HelperInfoModel[0]).Select(x => (x.Info, x.InfoType)));
        }

        public override int GetHashCode()
        {
            // Leaves out HelperInfo4 and HelperInformation, which Equals does check; equal reports
            // still get equal hashes, and reports that differ only there share a hash.
            return HashCode.Combine(Amount, Date, HelperInfo1, HelperInfo2, HelperInfo3, HelperType, ExternalId,
                ExternalClientInfo);
        }
    }
}
