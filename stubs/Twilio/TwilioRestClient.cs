// Stand-in for the old Twilio REST client (TwilioRestClient.SendMessage), written from its
// caller in 005 (CommonServerHelpers.SendSMS). Twilio is a remote service that this build can't
// reach: this plain stand-in keeps the account it is given and sends nothing.
namespace Twilio
{
    public class TwilioRestClient
    {
        public TwilioRestClient(string accountSid, string authToken)
        {
            AccountSid = accountSid;
            AuthToken = authToken;
        }

        public string AccountSid { get; private set; }

        public string AuthToken { get; private set; }

        /// <summary>Sends nothing: no SMS service is reached from here.</summary>
        public void SendMessage(string from, string to, string body)
        {
        }
    }
}
