/*
 * Passes the address to FormHelper.ValidateEmail and returns its answer unchanged.
 */
namespace PrilaTra.Droid.Helpers
{
    public static class EmailValidator
    {
        public static bool IsValidEmailId(string email)
        {
            return FormHelper.ValidateEmail(email);
        }
    }
}
