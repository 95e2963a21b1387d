/*
 * Collects stored FPGA image records and formats them as a count line followed by each record's
 * text, with a dashed line before each record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sytavio.Hardware.Communications
{
    public class FpgaImageInfo
    {
        readonly IList<StoreFpgaImage> storeFpgaImages = new List<StoreFpgaImage>();

        /// <summary>
        /// The list is exposed as IEnumerable, so new records are added through AddStoreFpgaInfo.
        /// </summary>
        public IEnumerable<StoreFpgaImage> StoredImages
        {
            get { return storeFpgaImages; }
        }

        public void AddStoreFpgaInfo(StoreFpgaImage storedFpgaInfo)
        {
            // Null entries are rejected, so ToString can call ToString on each stored item without
            // a check.
            if(storedFpgaInfo == null) 
            {
                throw new ArgumentNullException("StoreFpgaImage");
            }
            this.storeFpgaImages.Add(storedFpgaInfo);
        }

        public override string ToString()
        {
            var infoStrings = new System.Text.StringBuilder();
            infoStrings.AppendLine(string.Format(CultureInfo.InvariantCulture,"Number of strored FPGA images: {0}", storeFpgaImages.Count));
            foreach(var image in storeFpgaImages)
            {
                infoStrings.AppendLine("-----------------------------------------------------------");
                infoStrings.AppendLine(image.ToString());
            }
            return infoStrings.ToString();
        }
    }
}
