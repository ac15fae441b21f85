/*
 * Builds a launcher deployment package and registers it as an application, running on the worker
 * thread of AbstractAppProcess. Execute chains boolean steps: fetch the launcher zip by local copy
 * or by web download, unzip it, rebuild the application folders under the site development
 * directory, copy the x86 and x64 setup MSIs into them, and then run RegisterApplicationProcess
 * synchronously. Each step catches its own exceptions, logs them, raises an Error state and
 * returns false, which stops the later steps. Temporary files are removed once a zip was obtained.
 */
using Ionic.Zip;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal class RegisterLauncherProcess : AbstractAppProcess
    {
        #region Fields
        /// <summary>
        /// Setup file name pattern; {0} receives an Architecture value, giving
        /// LauncherSetup_X86.msi and LauncherSetup_X64.msi.
        /// </summary>
        private const string LauncherSetupNameTemplate = "LauncherSetup_{0}.msi";
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IConfigManager configManager;
        private ICacheManager cacheManager;
        private ICollectionSetFactory collectionSetFactory;
        private SccmProxy sccmProxy;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RegisterLauncherProcess"/> class.
        /// </summary>
        public RegisterLauncherProcess(IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, ICollectionSetFactory collectionSetFactory)
        {
            this.configManager = configManager;
            this.cacheManager = cacheManager;
            this.sccmProxy = sccmProxy;
            this.collectionSetFactory = collectionSetFactory;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Prepare the launcher package and register it
        /// </summary>
        protected override void Execute()
        {
            // Load configuration language
            LanguageManager.SetLanguage(configManager.GuiLanguage);

            // Get used cache
            var registerCached = cacheManager.GetCache(CacheType.LauncherRegistration) as CacheLauncherRegistration;

            string pathLauncherPackage;
            bool launcherPackageOK;
            // IsLocalPath selects copying over downloading; both put a timestamped zip in the
            // configured work directory and return its path through pathLauncherPackage.
            if (registerCached.IsLocalPath)
            {
                launcherPackageOK = CopyLauncherPackage(registerCached.LauncherSourcePath, configManager.LauncherRegistrationConfiguration.WorkDirectory, out pathLauncherPackage);
            }
            else
            {
                launcherPackageOK = DownloadLauncherPackage(registerCached.LauncherSourcePath, configManager.LauncherRegistrationConfiguration.WorkDirectory, registerCached.Proxy, out pathLauncherPackage);
            }

            // Each nested check runs the next step only when the previous one succeeded; a failed
            // step has already raised its own Error state.
            if (launcherPackageOK)
            {
                string pathLauncherDirectory;
                launcherPackageOK = UnzipPackage(pathLauncherPackage, out pathLauncherDirectory);

                if (launcherPackageOK)
                {
                    string devDir = registerCached.SccmSiteInfo.DevelopmentDirectory;
                    ProductInfo productInfo = registerCached.TargetProductInfo;
                    CacheDeploymentType deploymentCached = cacheManager.GetCache(CacheType.StepDeploymentType) as CacheDeploymentType;
                    // The cached deployment configs are cast to DeploymentTypeInfo; they decide
                    // which deployment-type folders the structure step creates.
                    var deploymentTypeInfos = deploymentCached.DeploymentConfigs.Cast<DeploymentTypeInfo>();

                    IEnumerable<string> createdDirectories;
                    launcherPackageOK = CreatePackageStructure(devDir, productInfo, deploymentTypeInfos, out createdDirectories);

                    if (launcherPackageOK)
                    {
                        launcherPackageOK = CopyLauncherToPackageStructure(pathLauncherDirectory, createdDirectories);

                        if (launcherPackageOK)
                        {
                            launcherPackageOK = RegisterApplication();
                        }
                    }
                }

                // Cleanup runs whenever a package file was obtained, even if unzip or a later step
                // failed; pathLauncherDirectory is null after a failed unzip, and
                // TryDeleteDirectories skips null entries.
                DeleteTemporaryFiles(pathLauncherPackage, pathLauncherDirectory);
            }

            string logMessage;

            if (launcherPackageOK)
            {
                logMessage = string.Format("Register {0} completed successfully", configManager.LauncherRegistrationConfiguration.LauncherProductName);
            }
            else
            {
                logMessage = string.Format("Register {0} failed", configManager.LauncherRegistrationConfiguration.LauncherProductName);
            }
            // This final state follows the Complete raised by DeleteTemporaryFiles, so listeners
            // see the overall outcome of the chain last.
            RaiseNewStateEvent(launcherPackageOK ? ProcessState.Complete : ProcessState.Error, logMessage);
        }

        /// <summary>
        /// Best-effort delete: null or empty paths are ignored and any failure is only logged, so
        /// cleanup never ends the process with an exception.
        /// </summary>
        private static void TryDeleteFile(string file)
        {
            if (!string.IsNullOrEmpty(file))
            {
                try
                {
                    File.Delete(file);
                    Log.DebugFormat("File '{0}' deleted successfully", file);
                }
                catch (Exception e)
                {
                    Log.Error(string.Format("Delete file '{0}' failed", file), e);
                }
            }
        }

        /// <summary>
        /// Deletes each listed directory recursively, skipping null or empty entries; a failure is
        /// logged and the loop carries on with the remaining directories.
        /// </summary>
        private static void TryDeleteDirectories(params string[] directories)
        {
            if (directories != null)
            {
                foreach (var directory in directories)
                {
                    if (!string.IsNullOrEmpty(directory))
                    {
                        try
                        {
                            Directory.Delete(directory, true);
                            Log.DebugFormat("Directory '{0}' deleted successfully", directory);
                        }
                        catch (Exception e)
                        {
                            Log.Error(string.Format("Delete directory '{0}' failed", directory), e);
                        }
                    }
                }
            }
        }

        private bool DownloadLauncherPackage(string launcherDownloadPath, string workDirectory, IWebProxy proxy, out string pathLauncherPackage)
        {
            bool ok;
            pathLauncherPackage = string.Empty;

            try
            {
                RaiseNewStateEvent(ProcessState.Executing, string.Format(LanguageManager.GetString(MLExpression.DownloadingLauncherPackage), launcherDownloadPath));

                var pathLauncherDestination = CreateAndGetLauncherPackageDestinationPath(workDirectory);

                // WebRequest.Create picks the handler from the URI scheme; the proxy is set only
                // when one was cached, otherwise the request keeps its default.
                var webRequest = WebRequest.Create(launcherDownloadPath);
                if (proxy != null)
                {
                    webRequest.Proxy = proxy;
                }

                using (var stream = webRequest.GetResponse().GetResponseStream())
                using (var fileStream = new FileStream(pathLauncherDestination, FileMode.Create))
                {
                    // Copies the response in 1024-byte chunks until Read returns 0;
                    // FileMode.Create overwrites any file already at the destination.
                    byte[] buffer = new byte[1024];
                    int bytesRead = stream.Read(buffer, 0, buffer.Length);
                    while (bytesRead > 0)
                    {
                        fileStream.Write(buffer, 0, bytesRead);
                        bytesRead = stream.Read(buffer, 0, buffer.Length);
                    }
                }

                // The out path is set only after the whole body was written, so on failure the
                // caller gets an empty string.
                pathLauncherPackage = pathLauncherDestination;
                ok = true;
            }
            catch (Exception e)
            {
                Log.Error("Download Launcher package failed", e);
                RaiseNewStateEvent(ProcessState.Error, string.Format("{0}. {1}", LanguageManager.GetString(MLExpression.DownloadingLauncherPackageFailed), e.Message));
                ok = false;
            }

            return ok;
        }

        private bool CopyLauncherPackage(string sourcePath, string workDirectory, out string pathLauncherPackage)
        {
            bool ok;
            pathLauncherPackage = string.Empty;

            try
            {
                RaiseNewStateEvent(ProcessState.Executing, string.Format(LanguageManager.GetString(MLExpression.LaunchingLauncherPackageCopy), sourcePath));

                var pathLauncherDestination = CreateAndGetLauncherPackageDestinationPath(workDirectory);
                // File.Copy without overwrite throws if a file of that name already exists, which
                // turns into a false result and an Error state.
                File.Copy(sourcePath, pathLauncherDestination);

                pathLauncherPackage = pathLauncherDestination;
                ok = true;
            }
            catch (Exception e)
            {
                Log.Error("Copy Launcher package failed", e);
                RaiseNewStateEvent(ProcessState.Error, string.Format("{0}. {1}", LanguageManager.GetString(MLExpression.LaunchingLauncherPackageCopyFailed), e.Message));
                ok = false;
            }

            return ok;
        }

        private string CreateAndGetLauncherPackageDestinationPath(string workDirectory)
        {
            // The name embeds the current local time down to the second as a fourteen-digit stamp.
            var fileNameWithDate = string.Format("zenveVik_Launcher_{0}.zip", DateTime.Now.ToString("yyyyMMddhhmmss"));

            var destination = Path.Combine(workDirectory, fileNameWithDate);

            // Creates the work directory on first use so the copy or download has somewhere to
            // write; CreateDirectory also builds any missing parent folders.
            if (!Directory.Exists(workDirectory))
            {
                Directory.CreateDirectory(workDirectory);
            }

            return destination;
        }

        private bool UnzipPackage(string pathLauncherPackage, out string pathLauncherDirectory)
        {
            bool unzipPackageOk;

            try
            {
                RaiseNewStateEvent(ProcessState.Executing, string.Format(LanguageManager.GetString(MLExpression.UnzippingLauncherPackage), pathLauncherPackage));

                // Extracts into a sibling folder named after the zip without its extension, so
                // work\zenveVik_Launcher_<stamp>.zip unpacks into work\zenveVik_Launcher_<stamp>.
                var unzipDestination = Path.Combine(Path.GetDirectoryName(pathLauncherPackage), Path.GetFileNameWithoutExtension(pathLauncherPackage));
                using (var zipFile = ZipFile.Read(pathLauncherPackage))
                {
                    // ExtractExistingFileAction.Throw makes extraction fail rather than overwrite
                    // a file that already exists there; the exception is caught below.
                    zipFile.ExtractAll(unzipDestination, ExtractExistingFileAction.Throw);
                }
            
                pathLauncherDirectory = unzipDestination;
                unzipPackageOk = true;
            }
            catch (Exception e)
            {
                Log.Error("Unzip Launcher package failed", e);
                RaiseNewStateEvent(ProcessState.Error, string.Format("{0}. {1}", LanguageManager.GetString(MLExpression.UnzippingLauncherPackageFailed), e.Message));
                pathLauncherDirectory = null;
                unzipPackageOk = false;
            }

            return unzipPackageOk;
        }

        private bool CreatePackageStructure(string developmentDirectory, ProductInfo productInfo, IEnumerable<DeploymentTypeInfo> deploymentTypeInfos, out IEnumerable<string> createdDirectories)
        {
            bool createPackageStructureOk;

            try
            {
                // Computes developmentDirectory\Manufacturer\<product fields joined with '_'>,
                // then deletes it recursively if present, so the structure is rebuilt from scratch
                // rather than merged with an earlier run.
                var appInstallDir = Path.Combine(Path.Combine(developmentDirectory, productInfo.Manufacturer), productInfo.Join('_'));

                RaiseNewStateEvent(ProcessState.Executing, string.Format(LanguageManager.GetString(MLExpression.CreateLauncherPackageStructure), appInstallDir));

                if (Directory.Exists(appInstallDir))
                {
                    Directory.Delete(appInstallDir, true);
                }

                // The returned directories are what CopyLauncherToPackageStructure searches for
                // the folders ending in _X86 and _X64.
                createdDirectories = ApplicationStructureHelper.Create(developmentDirectory, productInfo, deploymentTypeInfos, null, null, null);
                createPackageStructureOk = true;
            }
            catch (Exception e)
            {
                Log.Error("Create package structure failed", e);
                RaiseNewStateEvent(ProcessState.Error, string.Format("{0}. {1}", LanguageManager.GetString(MLExpression.ErrorInPackageStructure), e.Message));
                createdDirectories = null;
                createPackageStructureOk = false;
            }

            return createPackageStructureOk;
        }

        private bool CopyLauncherToPackageStructure(string pathLauncherDirectory, IEnumerable<string> createdDirectories)
        {
            bool copyLauncherOk;

            try
            {
                RaiseNewStateEvent(ProcessState.Executing, LanguageManager.GetString(MLExpression.LaunchingLauncherPackageCopyToStructure));

                // string.Format renders the enum by name, so these become LauncherSetup_X86.msi
                // and LauncherSetup_X64.msi, expected at the top of the extracted folder.
                var launcherSetupNameX86 = string.Format(LauncherSetupNameTemplate, Architecture.X86);
                var launcherSetupNameX64 = string.Format(LauncherSetupNameTemplate, Architecture.X64);

                var sourceLauncherSetupX86 = Path.Combine(pathLauncherDirectory, launcherSetupNameX86);
                var sourceLauncherSetupX64 = Path.Combine(pathLauncherDirectory, launcherSetupNameX64);

                // SingleOrDefault throws if more than one directory ends with the suffix and
                // yields null if none does; a null target makes Path.Combine throw, so both cases
                // end in the catch and return false.
                var targetDeploymentTypeX86Directory = createdDirectories.SingleOrDefault(x => x.EndsWith("_" + Architecture.X86.ToString()));
                var targetDeploymentTypeX64Directory = createdDirectories.SingleOrDefault(x => x.EndsWith("_" + Architecture.X64.ToString()));

                File.Copy(sourceLauncherSetupX86, Path.Combine(targetDeploymentTypeX86Directory, launcherSetupNameX86));
                File.Copy(sourceLauncherSetupX64, Path.Combine(targetDeploymentTypeX64Directory, launcherSetupNameX64));

                copyLauncherOk = true;
            }
            catch (Exception e)
            {
                Log.Error("Copy Launcher to package structure failed", e);
                RaiseNewStateEvent(ProcessState.Error, string.Format("{0}. {1}", LanguageManager.GetString(MLExpression.LaunchingLauncherPackageCopyToStructureFailed), e.Message));
                copyLauncherOk = false;
            }

            return copyLauncherOk;
        }

        /// <summary>
        /// True only when the registration reported that it finished successfully.
        /// </summary>
        private bool RegisterApplication()
        {
            bool registered = false;
            var registerApplicationProcess = new RegisterApplicationProcess(configManager, cacheManager, sccmProxy, collectionSetFactory);
            registerApplicationProcess.OnNewState += RaiseNewStateEvent;
            // The flag turns true when any forwarded state is FinishedSuccessfully and stays true
            // afterwards; no later state, including an error, resets it.
            registerApplicationProcess.OnNewState += (state, message) => registered |= state == ProcessState.FinishedSuccessfully;
            // Start(true) runs the registration on its own thread and joins it, so registered
            // holds its final value when this returns.
            registerApplicationProcess.Start(true);
            return registered;
        }

        private void DeleteTemporaryFiles(string pathLauncherPackage, string pathLauncherDirectory)
        {
            // Removes the extracted folder before the zip; both calls tolerate null or empty
            // paths, and Complete is raised whether or not the deletions succeeded.
            TryDeleteDirectories(pathLauncherDirectory);
            TryDeleteFile(pathLauncherPackage);
            RaiseNewStateEvent(ProcessState.Complete, LanguageManager.GetString(MLExpression.TemporaryFilesDeleted));
        }

        #endregion Methods
    }
}
