/*
 * Error codes starting at 401, so decryption is 402 and data loss is 403.
 */
namespace Almevia
{
    public enum ErrorAnalysisCodes
    {
        eCodeDataEncryptionFailed = 401,
        eCodeDataDecryptionFailed,
        eCodeFileDataLoss,
    }
}
