/*
 * Links one account to one stored file, with the file name and upload date.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Cyravex.TstCloud.Business
{
    public class UserFileMapping
    {
        /// <summary>
        /// ForeignKey names the navigation property this key belongs to, here Account.
        /// </summary>
        [ForeignKey("Account")]
        public int AccountId { get; set; }

        /// <summary>
        /// Ties this key to the FileStorage navigation property.
        /// </summary>
        [ForeignKey("FileStorage")]
        public int FileStorageId { get; set; }

        public string FileName { get; set; }

        public DateTime UploadDate { get; set; }

        public virtual FileStorage FileStorage { get; set; }

        public virtual Account Account { get; set; }
    }
}
