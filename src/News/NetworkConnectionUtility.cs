/*
 * Reports whether the operating system sees any usable network connection, without contacting a
 * server.
 */
using System.Net.NetworkInformation;

namespace Launcher.News
{
    public static class NetworkConnectionUtility
    {
        public static bool IsNetworkConnectionUp()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
