/*
 * Maps the SYS_userdat table onto a PostgreSQL database through Entity Framework Core. The
 * connection string is read from the NEWPMSEntities entry in the application configuration each
 * time a context is configured. Rows are keyed by MsgId, and only USER_PREM and CREATE_DT are
 * nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace dblib
{
    /// <summary>
    /// NEWPMS 資料庫
    /// </summary>
    public class NEWPMSEntities : DbContext
    {
        public DbSet<SYS_userdat> SYS_userdat { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // A missing NEWPMSEntities entry makes the indexer return null, so reading
            // ConnectionString throws when the context is first used.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["NEWPMSEntities"].ConnectionString);
        }
    }

    /// <summary>
    /// 使用者資料表 SYS_userdat
    /// </summary>
    public class SYS_userdat
    {
        [Key]
        public int MsgId { get; set; }
        public string USER_ID { get; set; }
        /// <summary>
        /// Holds the Base64 code from mainfunc.GetCAPTCHA rather than the plain password, as the
        /// tests look the admin row up.
        /// </summary>
        public string USER_PASSWD { get; set; }
        public string USER_NAME { get; set; }
        public string USER_DEPT { get; set; }
        public string USER_MEMO { get; set; }
        public int? USER_PREM { get; set; }
        public string CREATE_ID { get; set; }
        public DateTime? CREATE_DT { get; set; }
        public string NO_STORE { get; set; }
        public string CANCEL { get; set; }
    }
}
