using System.Text.RegularExpressions;

namespace Telvimex.LC120.Infrastructure.Shell.Utilities
{
    /// <summary>Checks of user input by regular expressions.</summary>
    public class RegexUtilities
    {
        private const string EmailExpression = @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$";

        /// <summary>
        /// True for an address of the form local-part@domain with a top level domain of two or
        /// more letters (e.g. "name.surname@lab.example.org").
        /// </summary>
        public bool IsValidEmail(string address)
        {
            return !string.IsNullOrEmpty(address) && Regex.IsMatch(address, EmailExpression);
        }
    }
}
