/*
 * Builds an ICollectionSet from an application id, name, manufacturer, a supersedence flag and a
 * sequence of CollectionCommand items.
 */
using System.Collections.Generic;
using Velvenor.ZenveVik.App.Common;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal interface ICollectionSetFactory
    {
        ICollectionSet GetCollectionSet(string applicationId, string applicationName,  string manufacturer, bool isSupersedenceExisting, IEnumerable<CollectionCommand> collections);
    }
}
