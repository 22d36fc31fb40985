namespace Launcher.Steam
{
    using System;

    /// <summary>
    /// Which parts of a workshop item's details a detail request asks for.
    /// </summary>
    [Flags]
    public enum UgcDetailRequestFlags
    {
        None = 0,
        Description = 1,
        Metadata = 2,
        KeyValueTags = 4,
        Children = 8,
        All = Description | Metadata | KeyValueTags | Children
    }
}
