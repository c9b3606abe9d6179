/*
 * Gives the scene's windows the window manager they share.
 */
namespace TimeManagerEngine
{
    public class wqSingleWindowManager : wqLocalSingletonBehaviour<wqSingleWindowManager>
    {
        public wqWindowManager wndManager;
    }
}
