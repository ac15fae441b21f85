using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// A site's command, run after a step with the package placeholders expanded.
    /// </summary>
    public class CustomCommand
    {
        public string FileName { get; set; }
        public string Arguments { get; set; }
        /// <summary>In seconds.</summary>
        public int Timeout { get; set; }
        public IEnumerable<int> SuccessExitCodes { get; set; }
    }
}
