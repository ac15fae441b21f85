using System.Drawing;

namespace Velvenor.ZenveVik.App.RegistrationWizard.Properties
{
    /// <summary>
    /// The images the pages show. Missing art: a blank placeholder each.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap info => new Bitmap(16, 16);

        internal static Bitmap warning => new Bitmap(16, 16);
    }
}
