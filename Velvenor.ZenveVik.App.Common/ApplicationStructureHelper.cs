using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// The folder layout of a package under a site directory:
    /// root\Manufacturer\Manufacturer_ProductName_ProductVersion_PackageVersion\DeploymentType.
    /// </summary>
    public static class ApplicationStructureHelper
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Creates the product folder and one folder per deployment type, copying the templates
        /// into the folders it creates (the documentation template into the product folder, the
        /// physical or virtual deploy template into each deployment type folder). Returns the full
        /// paths of the created folders; none when all existed. A null template is skipped.
        /// </summary>
        public static IEnumerable<string> Create(string root, ProductInfo product, IEnumerable<DeploymentTypeInfo> deploymentTypes, string documentationTemplate, string deployTemplatePhysical, string deployTemplateVirtual)
        {
            var created = new List<string>();
            string productDirectory = Path.Combine(Path.Combine(root, product.Manufacturer), product.Join('_'));
            if (!Directory.Exists(productDirectory))
            {
                Directory.CreateDirectory(productDirectory);
                CopyTemplate(documentationTemplate, productDirectory);
                created.Add(productDirectory);
            }

            foreach (var deploymentType in deploymentTypes)
            {
                string deploymentDirectory = Path.Combine(productDirectory, deploymentType.Join('_'));
                if (!Directory.Exists(deploymentDirectory))
                {
                    Directory.CreateDirectory(deploymentDirectory);
                    CopyTemplate(deploymentType.InstallationType == InstallationType.AppV ? deployTemplateVirtual : deployTemplatePhysical, deploymentDirectory);
                    created.Add(deploymentDirectory);
                }
            }

            Log.InfoFormat("Created {0} folders under '{1}'", created.Count, productDirectory);
            return created;
        }

        public static IEnumerable<string> ListManufacturers(string root)
        {
            return Directory.GetDirectories(root).Select(Path.GetFileName);
        }

        /// <summary>
        /// Folders whose names are not product names are left out; a manufacturer without a
        /// folder has none.
        /// </summary>
        public static IEnumerable<ProductInfo> ListProductInfos(string root, string manufacturer)
        {
            var products = new List<ProductInfo>();
            string manufacturerDirectory = Path.Combine(root, manufacturer);
            if (!Directory.Exists(manufacturerDirectory))
            {
                return products;
            }
            foreach (var directory in Directory.GetDirectories(manufacturerDirectory))
            {
                try
                {
                    products.Add(ProductInfo.Parse(Path.GetFileName(directory), '_', Directory.GetCreationTimeUtc(directory)));
                }
                catch (FormatException ex)
                {
                    Log.Warn(ex.Message);
                }
            }
            return products;
        }

        /// <summary>
        /// Copies each deployment type folder of the package into the same layout under the
        /// deployment directory: deploymentDirectory\Manufacturer\product folder\deployment type.
        /// </summary>
        public static void Copy(string applicationDir, string deploymentDirectory, ProductInfo product, IEnumerable<DeploymentTypeInfo> deploymentTypes)
        {
            string productDirectory = Path.Combine(Path.Combine(deploymentDirectory, product.Manufacturer), product.Join('_'));
            foreach (var deploymentType in deploymentTypes)
            {
                string target = Path.Combine(productDirectory, deploymentType.Join('_'));
                Directory.CreateDirectory(target);
                CopyTemplate(Path.Combine(applicationDir, deploymentType.Join('_')), target);
            }
        }

        public static IEnumerable<string> GetFilesInFolder(string path)
        {
            return Directory.GetFiles(path, "*", SearchOption.AllDirectories);
        }

        /// <summary>
        /// A template is a file copied into the target, or a folder whose content is copied.
        /// </summary>
        private static void CopyTemplate(string template, string target)
        {
            if (string.IsNullOrEmpty(template))
            {
                return;
            }
            if (File.Exists(template))
            {
                File.Copy(template, Path.Combine(target, Path.GetFileName(template)), true);
                return;
            }
            foreach (var file in GetFilesInFolder(template))
            {
                string targetFile = Path.Combine(target, file.Substring(template.TrimEnd(Path.DirectorySeparatorChar).Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                File.Copy(file, targetFile, true);
            }
        }
    }
}
