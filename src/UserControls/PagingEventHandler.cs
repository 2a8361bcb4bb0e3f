/*
 * Declares the handler shape for pager events that carry PagingEventArgs.
 */
namespace AssetMobileApplication.UserControls
{
    public delegate void PagingEventHandler(object sender, PagingEventArgs e);
}
