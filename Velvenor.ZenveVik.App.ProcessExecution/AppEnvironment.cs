/*
 * Keeps a locked list of application variables keyed by AppEnvVarName and resolves names and
 * %Name% placeholders against it before falling back to the process environment. Setters add or
 * overwrite entries, and lookups by enum return an empty string when unset. String lookups and
 * expansion both remap PROGRAMFILES(X86) to PROGRAMFILES when a 32-bit process finds no Program
 * Files (x86) folder on the system drive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Velvenor.ZenveVik.App.ProcessExecution
{
    public class AppEnvironment : IAppEnvironment
    {
        private const string MarkVariable = "%";
        /// <summary>
        /// Holds at most one entry per name, because SetEnvironmentVariable overwrites an existing
        /// entry; every access locks on this list.
        /// </summary>
        private List<AppVariable> variables = new List<AppVariable>();

        public AppEnvironment()
        {
            variables = new List<AppVariable>();
        }

        /// <summary>
        /// Returns an empty string both for a name never set and for one set to empty, so callers
        /// cannot tell the two apart.
        /// </summary>
        public string this[AppEnvVarName name]
        {
            get
            {
                lock (variables)
                {
                    AppVariable app = variables.Find(x => x.Name == name);
                    if (app != null)
                    {
                        return app.Value;
                    }
                    return string.Empty;
                }
            }
        }

        public void SetEnvironmentVariable(AppEnvVarName name, string value = "")
        {
            lock (variables)
            {
                AppVariable app = variables.Find(x => x.Name == name);
                if (app != null)
                {
                    app.Value = value;
                    return;
                }
                variables.Add(new AppVariable(name, value));
            }
        }

        public string GetEnvironmentVariable(AppEnvVarName name)
        {
            return this[name];
        }

        public string GetEnvironmentVariable(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name is null or empty");
            }

            // Enum names match case-insensitively, so "sourcepath" reads the app value for
            // SourcePath; such names never fall through to the process environment, even when
            // unset.
            if (Enum.GetNames(typeof(AppEnvVarName)).Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                AppEnvVarName envVar;
                try
                {
                    envVar = (AppEnvVarName)Enum.Parse(typeof(AppEnvVarName), name, true);
                    return GetEnvironmentVariable(envVar);
                }
                catch (Exception ex)
                {
                    Log.Error("Parsing Enum AppEnvVarName failed", ex);
                    return string.Empty;
                }
            }

            bool handleProgramFiles86 = CheckHandleEnvironmentVariableProgramFiles86();
            if (name.Equals("PROGRAMFILES(X86)", StringComparison.InvariantCultureIgnoreCase) && handleProgramFiles86)
            {
                name = "PROGRAMFILES";
            }

            // Any other name is read from the process environment, which yields null when the
            // variable is not defined.
            return Environment.GetEnvironmentVariable(name);
        }

        public string Expand(string value)
        {
            // Null or empty input returns an empty string without touching either environment.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            return ExpandVariables(value);

        }

        /// <summary>
        /// True only when the system drive has no Program Files (x86) folder and pointers are 4
        /// bytes (a 32-bit process); then the (x86) name is served from PROGRAMFILES.
        /// </summary>
        private static bool CheckHandleEnvironmentVariableProgramFiles86()
        {
            string systemDrive = Environment.GetEnvironmentVariable("SYSTEMDRIVE");
            bool osBit64 = System.IO.Directory.Exists(systemDrive + @"\Program Files (x86)");
            bool procBit32 = IntPtr.Size == 4;
            return !osBit64 && procBit32;
        }

        private string ExpandVariables(string value)
        {

            string retval = value;

            lock (variables)
            {
                // App variables are replaced before the OS pass, so they win over same-named OS
                // variables, and placeholders for unset app variables stay in the text for that
                // pass.
                foreach (AppVariable var in variables)
                {
                    string match = string.Format("{0}{1}{0}", MarkVariable, var.Name);
                    // Matching ignores case: with SourcePath set to C:\src, "%sourcepath%\a"
                    // becomes "C:\src\a".
                    int pos = retval.IndexOf(match, StringComparison.OrdinalIgnoreCase);

                    // The search goes on after the inserted value, so a value that contains its
                    // own placeholder is inserted once and not expanded again.
                    while (pos >= 0)
                    {
                        retval = retval.Substring(0, pos) + var.Value + retval.Substring(pos + match.Length);
                        pos = retval.IndexOf(match, pos + var.Value.Length, StringComparison.OrdinalIgnoreCase);
                    }
                }
            }

            bool handleProgramFiles86 = CheckHandleEnvironmentVariableProgramFiles86();
            if (handleProgramFiles86)
            {
                // Runs after the app pass, so an app value containing %PROGRAMFILES(X86)% is
                // remapped too.
                retval = Regex.Replace(retval, @"%PROGRAMFILES\(X86\)%", "%PROGRAMFILES%", RegexOptions.IgnoreCase);
            }

            // Leftover %NAME% tokens are resolved from the process environment; unknown ones stay
            // unchanged.
            return Environment.ExpandEnvironmentVariables(retval);
        }

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // This class initializes the name and value for an environment variable 
        private class AppVariable
        {
            public AppVariable(AppEnvVarName name, string value = "")
            {
                Name = name;
                Value = value;
            }
            /// <summary>
            /// Name is fixed after construction; later sets change only Value.
            /// </summary>
            public AppEnvVarName Name { get; private set; }
            public string Value { get; set; }
        }
    }
}
