/*
 * Declares a Register call and an OnNewState event of type NewStateDelegate.
 */
using Velvenor.ZenveVik.App.Common;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal interface ICollectionSet
    {
        event NewStateDelegate OnNewState;

        void Register();
    }
}
