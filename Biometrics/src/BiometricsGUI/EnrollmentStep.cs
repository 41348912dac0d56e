/*
 * Three enrollment states: starting, after a failed scan, after a successful scan.
 */
namespace Biometrics.BiometricsGUI
{
    public enum EnrollmentStep
    {
        Begin,
        FailedScan,
        SuccessfulScan
    }
}
