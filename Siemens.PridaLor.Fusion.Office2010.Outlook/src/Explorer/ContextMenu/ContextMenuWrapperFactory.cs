/*
 * Returns a new ContextMenuWrapper on each call, exposed through IContextMenuWrapper.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu
{
    class ContextMenuWrapperFactory
    {
        public static IContextMenuWrapper getWrapper()
        {
            return new ContextMenuWrapper();
        }
    }
}
