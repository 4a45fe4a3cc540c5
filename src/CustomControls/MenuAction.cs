/*
 * Lists three menu actions with explicit unsigned values 0, 1 and 2.
 */
namespace CustomControls
{
    public enum MenuAction : uint
    {
        Select = 0,
        Edit = 1,
        Delete = 2
    }
}
