/*
 * Lists the kinds of button that the app's screens tell apart.
 */
namespace PrilaTra.Models
{
    public enum ButtonType
    {
        News,
        Members,
        Agenda,
        Forum,
        Website,
        Profile,
        AllGroups
    }
}
