/*
 * Delegate type for handlers that receive the sender and a GridSortOrderChangedEventArgs.
 */
namespace Syrinex.Direct.Utility
{
    public delegate void GridSortOrderChangedHandler(object sender, GridSortOrderChangedEventArgs args);
    
}
