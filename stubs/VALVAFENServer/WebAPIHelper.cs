// Stand-in for the VALVAFEN web API client (VALVAFENServer): the sign-in, registration and
// feedback service can't be reached from here, so every request goes unanswered (null), which
// the callers report as "no answer from the service"; nobody is signed in.
namespace VALVAFENServer
{
    public interface IServerHelper
    {
        LoginResult_Feedback Login(string userName, string password);

        LogonResult Logon(string userName, string password);

        RegisterEntity Register(string account, string password, string email, string tel, string company, string country, string code);

        FeedbackEntity Feedback(string userGuid, string title, string content, string time);
    }

    public class WebAPIHelper : IServerHelper
    {
        public LoginResult_Feedback Login(string userName, string password)
        {
            return null;
        }

        public LogonResult Logon(string userName, string password)
        {
            return null;
        }

        public RegisterEntity Register(string account, string password, string email, string tel, string company, string country, string code)
        {
            return null;
        }

        public FeedbackEntity Feedback(string userGuid, string title, string content, string time)
        {
            return null;
        }
    }

    public class LoginResult_Feedback
    {
        public int loginStatus { get; set; }
        public string userId { get; set; }
    }

    public class LogonResult
    {
        public string loginStatus { get; set; }
    }

    public class RegisterEntity
    {
        public int statusCode { get; set; }
    }

    public class FeedbackEntity
    {
        public int statusCode { get; set; }
    }
}
