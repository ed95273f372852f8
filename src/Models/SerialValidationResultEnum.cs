/*
 * Result codes for server validation. GetResponseResult casts the server's numeric result straight
 * to these values, while GetServerResult sets -1 for an empty reply and 9 for a failed connection.
 */
namespace Common.Licensing.Models
{
    /// <summary>Serial validation results</summary>
    public enum SerialValidationResultEnum
    {
        ResultUndefined = -1,
        SuccessfullyValidated = 0,
        InvalidSerialNumberError = 1,
        InvalidUserNameError = 2,
        MacAddressesLimitOverflowError = 3,
        NoSuchMacAddressInDBError = 4,
        InvalidEmailAddressInDBError = 5,
        ConnectionToDBFailed = 6,
        StoredFunctionCallFailed = 7,
        SerialOnlyForDiscount = 8,
        ConnectionToServerFailed = 9
    }
}
