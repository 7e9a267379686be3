/*
 * Declares three enums: the field names of a user record, kept in snake_case as they stand; the
 * kinds of control a field can be shown with; and the kinds of post (news, forum, promo).
 */
namespace PrilaTra.Models
{
    public enum UserFieldName
    {
        user_login,
        user_nicename,
        user_email,
        display_name,
        first_name,
        last_name,
        user_phone,
        user_expertise,
        user_linkedin,
        user_function,
        user_organisation,
        user_department,
        user_direct_phone,
        user_over,
        user_bhv,
        email_visibility,
        Admin
    }

    public enum UserFieldType
    {
        Label,
        CallBtn,
        LinkedInBtn,
        EmailBtn,
        Switch,
        TextBox,
        PullDown
    }
}

namespace PrilaTra
{
    public enum PostType
    {
        News,
        Forum,
        Promo
    }
}
