/*
 * Groups connection and replication values as public mutable fields with no validation.
 */
namespace Brarira.Framework
{
    public class ReplicationSettings
    {
        public string IpAddress;
        /// <summary>
        /// Only these two credentials start as empty strings; the other string fields stay null
        /// until assigned.
        /// </summary>
        public string IpUserid = "";
        public string IpPassword = "";
        public string SqlServer;
        public string SqlDatabase;
        public string SqlUserid;
        public string SqlPassword;
        public string Publication;
        public string Subscription; // Database to store the subscription                                    
        public string DBPassword;
        public bool IsNew;
    }
}
