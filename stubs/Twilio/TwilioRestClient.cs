// Stand-in for the old Twilio REST client (TwilioRestClient.SendMessage), written from its caller
// in Dorvolor.Server (CommonServerHelpers.SendSMS). Twilio is a remote service that this build
// can't reach: this plain stand-in sends nothing.
namespace Twilio
{
    public class TwilioRestClient
    {
        public TwilioRestClient(string accountSid, string authToken)
        {
        }

        /// <summary>Sends nothing: no SMS service is reached from here.</summary>
        public void SendMessage(string from, string to, string body)
        {
        }
    }
}
