namespace Launcher.Extensions.Models
{
    /// <summary>
    /// Marks a load-list command that replaces the whole list, so the commands queued before it in
    /// the same batch are dropped.
    /// </summary>
    internal interface IOverrideCommand
    {
    }
}
