/*
 * Stages of a transfer: init, gathering, transfer and recovery.
 */
namespace Launcher.Extensions
{
    internal enum TransferStage
    {
        Init,
        Gathering,
        Transfer,
        Recovery
    }
}
