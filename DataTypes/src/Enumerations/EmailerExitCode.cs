/*
 * Emailer exit codes, where 0 means the email was sent and 1 to 4 each name a failure.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum EmailerExitCode {
        EmailSentSuccessfully = 0,
        NoStartupParameters = 1,
        MissingFilePath = 2,
        FailureSendingEmail = 3,
        UnhandledException = 4

    }
}
