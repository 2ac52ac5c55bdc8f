/*
 * Enumerations that classify a class data member by kind (property or field) and by access level.
 */
using EnvDTE;

namespace Comet.Infrastructure
{
    public enum DataMemberType
    {
        Property,
        Field
    }

    public enum DataMemberVisibility
    {
        PublicAccess = 0,
        ProtectedAccess = 1,
        PrivateAccess = 2,
        InternalAccess = 3
    }
}
