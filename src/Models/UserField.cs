namespace PrilaTra.Models
{
    /// <summary>
    /// A profile field and how it is shown.
    /// </summary>
    public class UserField
    {
        public UserFieldName userFieldName { get; set; }
        public UserFieldType userFieldType { get; set; }

        public UserField(UserFieldName userFieldName, UserFieldType userFieldType)
        {
            this.userFieldName = userFieldName;
            this.userFieldType = userFieldType;
        }
    }
}
