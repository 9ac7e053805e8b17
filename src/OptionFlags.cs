namespace App
{
    /// <summary>
    /// FlagSix is the same bit that ExtendedFlags.ExtendedSix is for folders.
    /// </summary>
    internal enum OptionFlags : uint
    {
        
        FlagSix = 131072,
    }
}
