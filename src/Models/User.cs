namespace PrilaTra.Models
{
    /// <summary>
    /// A member as the server sends it, with the token and password the app keeps for renewal.
    /// </summary>
    public class User
    {
        public int ID { get; set; }
        public string user_email { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string display_name { get; set; }
        public string profile_picture { get; set; }
        public string token { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// The value of a profile field; fields this user object does not hold give null.
        /// </summary>
        public string GetValueForField(UserFieldName fieldName)
        {
            switch (fieldName)
            {
                case UserFieldName.user_email:
                    return user_email;
                case UserFieldName.first_name:
                    return first_name;
                case UserFieldName.last_name:
                    return last_name;
                case UserFieldName.display_name:
                    return display_name;
                default:
                    return null;
            }
        }
    }
}
