/*
 * Holds the four name parts of a product folder, parses them from a folder name, and joins them
 * back with any separator. DeploymentConfigReader uses the '_' form in the detection registry key.
 */
using System;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// A product as named by its package folder: Manufacturer_ProductName_ProductVersion_PackageVersion.
    /// </summary>
    public class ProductInfo
    {
        public ProductInfo(string manufacturer, string productName, string productVersion, string packageVersion)
        {
            Manufacturer = manufacturer;
            ProductName = productName;
            ProductVersion = productVersion;
            PackageVersion = packageVersion;
        }

        public string Manufacturer { get; private set; }
        public string ProductName { get; private set; }
        public string ProductVersion { get; private set; }
        public string PackageVersion { get; private set; }
        public string LocalizedDescription { get; set; }
        /// <summary>
        /// Set only by Parse; the constructor leaves it at DateTime's default.
        /// </summary>
        public DateTime CreationTimeUtc { get; private set; }

        public string DisplayName => Join(' ');

        public string Join(char separator)
        {
            // All four parts are always written: "M", "P", "1.0", "2" give M_P_1.0_2 with '_'.
            return string.Join(separator.ToString(), Manufacturer, ProductName, ProductVersion, PackageVersion);
        }

        /// <summary>
        /// Throws a FormatException when the folder name does not hold exactly four parts.
        /// </summary>
        public static ProductInfo Parse(string folderName, char separator, DateTime creationTimeUtc)
        {
            string[] parts = folderName.Split(separator);
            // A separator inside a part adds a part, so M_P_1_0_2 splits into five and throws.
            if (parts.Length != 4)
            {
                throw new FormatException(string.Format("'{0}' is not a product folder name", folderName));
            }
            return new ProductInfo(parts[0], parts[1], parts[2], parts[3]) { CreationTimeUtc = creationTimeUtc };
        }
    }
}
