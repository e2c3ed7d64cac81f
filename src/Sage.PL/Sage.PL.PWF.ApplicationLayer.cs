// Sage.PL.PWF.ApplicationLayer: repository errors, Sage Drive session and credentials.
using System;

namespace Sage.PL.PWF.ApplicationLayer
{
    // A Btrieve status code that a repository does not let through.
    public class RepositoryException : Exception
    {
        public RepositoryException(int code)
            : base("Btrieve status " + code)
        {
            Code = code;
        }

        public int Code { get; }
    }

    public class PwfRepositoryException : RepositoryException
    {
        public PwfRepositoryException(int code)
            : base(code)
        {
        }

        // 0 (done), 4 (key not found) and 9 (end of file) pass; any other code throws.
        public static void CheckCode(int code)
        {
            if (code != 0 && code != 4 && code != 9)
                throw new PwfRepositoryException(code);
        }
    }

    public class EdsCredentials
    {
        public EdsCredentials(string login, string password, string serviceAddress)
        {
            Login = login;
            Password = password;
            ServiceAddress = serviceAddress;
        }

        public string Login { get; }
        public string Password { get; }
        public string ServiceAddress { get; }
    }

    // The current Sage Drive session: its company and session, and what the licence lets it do.
    public class SessionParameters
    {
        public int CompanyId { get; set; }
        public int SessionId { get; set; }
        public bool SageDriveExtendedFunctionality { get; set; }
    }
}
