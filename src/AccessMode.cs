namespace App
{
    /// <summary>
    /// Values start at 1, so a default (zero) AccessMode matches no member.
    /// </summary>
    internal enum AccessMode : uint
    {
        
        ReadOnly = 1,
        
        ReadWrite = 2,
    }
}
