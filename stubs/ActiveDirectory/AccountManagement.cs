// Stands in for System.DirectoryServices.AccountManagement (PrincipalContext.ValidateCredentials against the domain),
// checking the password of an enabled account in the in-memory directory.
namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Domain = 1
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType)
        {
        }

        public bool ValidateCredentials(string userName, string password)
        {
            return InMemoryDirectory.ValidateCredentials(userName, password);
        }

        public void Dispose()
        {
        }
    }
}
