/*
 * Declares five marker kinds, with None as the default value.
 */
namespace elnotec.Utilities
{
    public enum MarkerType { None, Custom, Player, Chest, Tree }
}
